/*
 * Fades the object's alpha to 1 after timerOut and to 0 after timerIn, each over 1.1 s using
 * iTween.
 */
using UnityEngine;
using System.Collections;

public class ColorFader : MonoBehaviour {

	public float timerIn = 0;
	public float timerOut = 0;
	
	// Use this for initialization
	IEnumerator Start () {
		// Out is started before the wait, so both delays are counted from the same start moment.
		StartCoroutine(Out());
		yield return new WaitForSeconds(timerIn);
		iTween.FadeTo(gameObject, 0, 1.1f);
	}
		IEnumerator Out()
	{
		yield return new WaitForSeconds(timerOut);
		iTween.FadeTo(gameObject, 1, 1.1f);
	}
}
