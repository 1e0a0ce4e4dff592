/*
 * Zooms the camera out by 0.8 units per second, capped at 10. It plays this object's audio after
 * 1.5 seconds and loads 04_Credits 16.5 seconds after start.
 */
using UnityEngine;
using System.Collections;

public class FinalScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// WaitForSeconds runs on scaled time, so a scale left at 0 would stall the sequence.
		Time.timeScale = 1;
		StartCoroutine(FinalLevelDelay());
	}

	IEnumerator FinalLevelDelay(){
		yield return new WaitForSeconds(1.5f);
		audio.Play();
		yield return new WaitForSeconds(15);
		Application.LoadLevel("04_Credits");
		
	}
	
	void Update () {
		gameObject.camera.orthographicSize += 0.8f * Time.deltaTime;
		if(gameObject.camera.orthographicSize >= 10){
			gameObject.camera.orthographicSize = 10;
		}
	
	}
}
