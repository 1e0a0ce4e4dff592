using UnityEngine;

public class RandomFrameAnimStart : MonoBehaviour {
	tk2dAnimatedSprite anim;
	// Use this for initialization
	void Start () {
		anim = GetComponentInChildren<tk2dAnimatedSprite>();
		// The integer Range excludes 10, so the start frame is 0..9 and copies animate out of
		// step.
		anim.PlayFromFrame(Random.Range(0,10));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
