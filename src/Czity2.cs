/*
 * Debug button that adds 3 skill points on AppController and saves the new total under a
 * PlayerPrefs key built per profile.
 */
using UnityEngine;

public class Czity2 : MonoBehaviour {

	void OnGUI () {
		
		if(GUI.Button(new Rect(Screen.width-100,Screen.height-150,100,40), "Add +3 Chest"))
		{
			string key = "IloscKufrow" + AppController.profileName;

        AppController.Instance().skillPoints += 3;

        PlayerPrefs.SetInt(key, AppController.Instance().skillPoints);
		}
		
		
	}
}
