using UnityEngine;
using System.Collections;

public class AnimationChanger : MonoBehaviour {
	tk2dAnimatedSprite anim;
	public float timer = 0;
	public float random = 0;
	public string animname;
	// Use this for initialization
	IEnumerator Start () {
		anim = GetComponentInChildren<tk2dAnimatedSprite>();
		// Waits timer plus up to random extra seconds, so copies start out of step.
		yield return new WaitForSeconds(timer+Random.Range(0,random));
		anim.PlayFromFrame(animname , Random.Range(0,10));
		
		// A negative x scale mirrors the object horizontally.
		transform.localScale = new Vector3(-1,1,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
