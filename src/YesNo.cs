/*
 * One script serves every button of a confirm menu. No hides the menu, yes reloads the current
 * scene and back loads 02_Menu, with each flag checked independently.
 */
using UnityEngine;

public class YesNo : MonoBehaviour
{
    public bool no;
    public bool yes;
    public bool back;
    public GameObject MenuYesNo;

    void OnClick()
    {
        if (no)
        {
            MenuYesNo.gameObject.SetActiveRecursively(false);
            Debug.Log("NOO");
        }
        if (yes)
        {
            Debug.Log("Yes");
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (back)
        {
            Application.LoadLevel("02_Menu");
        }
    }
}
