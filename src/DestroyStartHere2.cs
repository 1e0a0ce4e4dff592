/*
 * Shows the renderer only when this profile has Level1Com at 1 and Level2Com at 0. Missing keys
 * count as 0, so a new profile stays hidden.
 */
using UnityEngine;

public class DestroyStartHere2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		if(PlayerPrefs.GetInt ("Level1Com"+AppController.profileName, 0) == 1 && PlayerPrefs.GetInt ("Level2Com"+AppController.profileName, 0) == 0){
			gameObject.renderer.enabled = true;
		}else {
			gameObject.renderer.enabled = false;
		}
		
	}
}
