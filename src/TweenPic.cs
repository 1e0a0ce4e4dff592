/*
 * Tilts the object 40° on X at wake, then after time (plus a random extra when bRandom is set)
 * rotates it back over 1.8 s with a bouncing ease.
 */
using UnityEngine;
using System.Collections;

public class TweenPic : MonoBehaviour {

	public float time = 0;
	public bool bRandom = false;
	public float random = 0;
	
	void Awake()
	{
		transform.Rotate(new Vector3(40,0,0));
		
		// The random extra is added once in Awake, before Start reads time.
		if(bRandom) time += Random.Range(0,random);
	}
	
	IEnumerator Start()
	{
	
		yield return new WaitForSeconds(time);
		// iTween's RotateBy takes fractions of a full turn, so -40/360 undoes the 40° tilt.
		iTween.RotateBy(gameObject, iTween.Hash("amount", new Vector3(-40.0f/360,0,0), "time", 1.8f,"easetype",iTween.EaseType.easeOutBounce ) );	
	}
}
