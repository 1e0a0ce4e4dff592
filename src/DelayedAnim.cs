using UnityEngine;
using System.Collections;

public class DelayedAnim : MonoBehaviour {
	public float delay;
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		// Either component may be absent. Each one plays only if it exists.
		if(animation) animation.Play();	
		if(audio) audio.Play();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
