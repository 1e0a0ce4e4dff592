/*
 * Hides the renderer when this profile's DestroyFlagCom key is stored as 1, and otherwise shows
 * it.
 */
using UnityEngine;

public class DestroyStartHere : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		if(PlayerPrefs.GetInt ("DestroyFlagCom"+AppController.profileName, 0) == 1){
			gameObject.renderer.enabled = false;
		}else {
			gameObject.renderer.enabled = true;
		}
		
	}
}
