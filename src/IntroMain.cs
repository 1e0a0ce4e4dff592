/*
 * Plays the intro audio. 0.3 s after the clip ends, it marks the intro done, stores 2 under a
 * per-profile key and loads "Intro_King".
 */
using UnityEngine;
using System.Collections;

public class IntroMain : MonoBehaviour {

	// Use this for initialization
	void Start () {

		audio.Play();
		StartCoroutine(DelayedAnim());
	}
		
		IEnumerator DelayedAnim()
		{
			yield return new WaitForSeconds(audio.clip.length + 0.3f);
			Intro.isIntroPending = false;
			PlayerPrefs.SetInt("IntroFirstTime" + AppController.profileName, 2);
			Application.LoadLevel("Intro_King");
		}
			
	// Update is called once per frame
	void Update () {
	
		// A click skips both the rest of this intro and the Intro_King scene, going straight to
		// "03_Map" after setting the same flags.
		if(Input.GetMouseButtonDown(0))
		{
			PlayerPrefs.SetInt("IntroFirstTime" + AppController.profileName, 2);
			Intro.isIntroPending = false;
			Application.LoadLevel("03_Map");		
		}
	
	}
}
