/*
 * At start, each profile flag that is set reads that profile's saved integer under the
 * "IloscKufrow" key prefix and shows it on the matching text mesh.
 */
using UnityEngine;

public class IleSkrzyn : MonoBehaviour
{
    public int IleS;
    public bool isPro1;
    public bool isPro2;
    public bool isPro3;
    private string profileKey;
    public tk2dTextMesh s1;
    public tk2dTextMesh s2;
    public tk2dTextMesh s3;


    void Start()
    {

        // The three checks are independent, so with several flags set each mesh is filled in turn
        // and profileKey keeps the last one.
        if (isPro1 )
        {
            profileKey = "Profile1";
            SetText(s1, PokazIloscKufrow());
        }
        if (isPro2)
        {
            profileKey = "Profile2";
            SetText(s2, PokazIloscKufrow());
        }
        if (isPro3)
        {
            profileKey = "Profile3";
            SetText(s3, PokazIloscKufrow());
        }
    }
    public void UstawIloscKufrow()
    {
    }

    public string PokazIloscKufrow()
    {
        
            // The profile key is appended to the prefix, and a missing entry reads as 0, giving
            // the text "0".
            string textLabel = PlayerPrefs.GetInt("IloscKufrow" + profileKey, 0).ToString();
            Debug.Log(PlayerPrefs.GetInt("IloscKufrow" + profileKey, 0));
        
            return textLabel;
    }

    
    
    private void SetText(tk2dTextMesh m, string text)
    {
        // Commit applies the new text to the tk2d mesh.
        m.text = text;
        m.Commit();
    }
}
