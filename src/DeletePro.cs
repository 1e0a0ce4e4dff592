/*
 * On click, a coroutine activates MenuYesNo with all its children, then yields a zero-second wait.
 */
using UnityEngine;
using System.Collections;

public class DeletePro : MonoBehaviour
{
    public GameObject MenuYesNo;

    void OnClick()
    {
        StartCoroutine(ShowConfirmMenu());
    }

    private IEnumerator ShowConfirmMenu()
    {
        MenuYesNo.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0f);
    }
}
