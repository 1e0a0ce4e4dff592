/*
 * Debug overlay with two bottom-right buttons that load the bonus level scenes directly.
 */
using UnityEngine;

public class NewLevels : MonoBehaviour {

	void OnGUI () {
		
		if(GUI.Button(new Rect(Screen.width-100,Screen.height-300,100,40), "New Level 1"))
		{
			
			Application.LoadLevel("LevelBonus_1");
		}
		
		if(GUI.Button(new Rect(Screen.width-100,Screen.height-250,100,40), "New Level 2"))
		{
			
			Application.LoadLevel("LevelBonus_2");
		}
		
		
	}
}
