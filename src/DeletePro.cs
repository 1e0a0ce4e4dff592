using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the yes/no confirmation menu; nothing is deleted here.
/// </summary>
public class DeletePro : MonoBehaviour
{
    public GameObject MenuYesNo;

    void OnClick()
    {
        StartCoroutine(KillProfile());
    }

    private IEnumerator KillProfile()
    {
        MenuYesNo.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0f);
    }
}
