/*
 * When the static isArrowReady flag turns true, this reveals the next arrow in the list, waits 1.2
 * seconds and then raises the flag again. After the last arrow it destroys itself one second
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArrowOL : MonoBehaviour {
	public List<Transform> arrows;

	
	public static bool isArrowReady = false;
	
	private int arrowIndex = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isArrowReady){
			StartCoroutine(delayArrow());
			// The flag is cleared in the same frame, so each raise starts only one coroutine.
			isArrowReady = false;
		}
	}
	
	IEnumerator delayArrow( ){
		
		arrows[arrowIndex].gameObject.active = true;
		yield return new WaitForSeconds(1.2f);
		arrowIndex++;
		if(arrowIndex == arrows.Count){
			Destroy (gameObject,1);
		}else{
			isArrowReady = true;
		}
	}
}
