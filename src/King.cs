/*
 * Plays the king's audio. 1 s after the clip ends, or at once on a mouse click, it clears the
 * pending-intro flag, stores 2 under the per-profile intro key and loads "03_Map".
 */
using UnityEngine;
using System.Collections;

public class King : MonoBehaviour {

	// Use this for initialization
	void Start () {
		audio.Play();
		StartCoroutine(DelayedAnim());
	}
		
		IEnumerator DelayedAnim()
		{
			yield return new WaitForSeconds(audio.clip.length + 1f);
			Intro.isIntroPending = false;
			PlayerPrefs.SetInt("IntroFirstTime" + AppController.profileName, 2);
			Application.LoadLevel("03_Map");
		}
			
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
			Intro.isIntroPending = false;
			PlayerPrefs.SetInt("IntroFirstTime" + AppController.profileName, 2);
			Application.LoadLevel("03_Map");		
		}
	
	}
}
