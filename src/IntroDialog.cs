/*
 * Shows each Dial entry in turn and holds it for the matching time entry. The coroutine then hides
 * it and restarts itself for the next, until the array is used up.
 */
using UnityEngine;
using System.Collections;

public class IntroDialog : MonoBehaviour {
	
	
	
	public GameObject[] Dial;
	
	/// <summary>
	/// Must hold at least as many entries as Dial, because both indexes advance together.
	/// </summary>
	public float[] time;
	
	private int wDial = 0;	
	private int wTime = 0;					 
	// Use this for initialization
	void Start () {
		StartCoroutine(DialDelay());
	}
	
	
	IEnumerator DialDelay(){
		
		Dial[wDial].active = true;
		yield return new WaitForSeconds(time[wTime]);
		Debug.Log(wDial);
		Dial[wDial].active = false;
		wDial++;
		wTime++;
		
		if(wDial == Dial.Length){
			Debug.Log("Koniec intra");
		}else{
			StartCoroutine(DialDelay());
		}
	}

	
}
