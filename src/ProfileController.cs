/*
 * Drives one profile slot on the profile screen, picked by its Profile1, Profile2 or Profile3
 * flag. On Awake, a slot whose start key is already 1 shows its delete button, labels itself and
 * writes its name to the static ProfileName. On click, it marks the slot as started and
 * instantiates a prefab. After two short waits it loads either the intro scene or the map,
 * depending on a per-profile intro key.
 */
using UnityEngine;
using System.Collections;


public class ProfileController : MonoBehaviour
{

    /// <summary>
    /// Static and shared by all slots. With several started slots, the last Awake to run leaves its
    /// name here until a click sets it again.
    /// </summary>
    public static string ProfileName;
    public GameObject AppCont1;
    public GameObject AppCont2;
    public GameObject AppCont3;
    public bool Profile1;
    public bool Profile2;
    public bool Profile3;
    public GameObject delButton;
    void Awake()
    {
        if (Profile1)
        {
            if (PlayerPrefs.GetInt("Profile1Start", 0) == 1)
            {
                Debug.Log("Prawdziwy ");
                delButton.gameObject.SetActiveRecursively(true);
                ProfileName = "Profile1";
                // The label is found by object name, so a Label1 object carrying a UILabel must
                // exist or this line throws.
                UILabel nazwa = (UILabel)GameObject.Find("Label1").GetComponent("UILabel");

                nazwa.text = "Profile 1";
                
            }
            Debug.Log("nie prawdziwy ");
        }
        if (Profile2)
        {
            if (PlayerPrefs.GetInt("Profile2Start", 0) == 1)
            {
                delButton.gameObject.SetActiveRecursively(true);
                ProfileName = "Profile2";
                UILabel nazwa = (UILabel)GameObject.Find("Label2").GetComponent("UILabel");

                nazwa.text = "Profile 2";
            }

        }
        if (Profile3)
        {
            if (PlayerPrefs.GetInt("Profile3Start", 0) == 1)
            {
                delButton.gameObject.SetActiveRecursively(true);
                ProfileName = "Profile3";
                UILabel nazwa = (UILabel)GameObject.Find("Label3").GetComponent("UILabel");

                nazwa.text = "Profile 3";
            }

        }

    }
    
	void OnClick ()
    {
        if (Profile1)
        {
            // Writing the start key means the next visit to this screen treats the slot as
            // existing.
            PlayerPrefs.SetInt("Profile1Start", 1);
            StartCoroutine(StartGame(AppCont1,"Profile1"));
        }
        if (Profile2)
        {
            PlayerPrefs.SetInt("Profile2Start", 1);
            StartCoroutine(StartGame(AppCont1,"Profile2"));
        }

        if (Profile3)
        {
            PlayerPrefs.SetInt("Profile3Start", 1);
            StartCoroutine(StartGame(AppCont1,"Profile3"));
        }

    }

    
    /// <summary>
    /// Sets ProfileName, spawns the prefab and waits 0.1 s. It then calls the IleSkrzyn found among
    /// this object's children, not in the spawned copy, and waits again before loading a scene.
    /// </summary>
    private IEnumerator StartGame (GameObject App, string proName)
	{
        ProfileName = proName;
        Instantiate(App);
        yield return new WaitForSeconds(0.1f);
        IleSkrzyn IS = GetComponentInChildren<IleSkrzyn>();
        IS.UstawIloscKufrow();
        yield return new WaitForSeconds(0.1f);
        // While the intro key for AppController.profileName is 0 or unset, the intro loads; any
        // other value goes to the map.
        if (PlayerPrefs.GetInt("IntroFirstTime" + AppController.profileName, 0) == 0)
        {
            AppController.SafeLoadLevel("Intro_Op");
        }
        else
        {
            AppController.SafeLoadLevel("03_Map");

        }

    }
	
	
}
