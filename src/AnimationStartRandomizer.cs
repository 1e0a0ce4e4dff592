/*
 * Turns off automatic playback and starts each clip state of this object's Animation at a random
 * time between 0 and 1.
 */
using UnityEngine;

public class AnimationStartRandomizer : MonoBehaviour 
{
	Animation anim;

	void Awake()
	{
		anim = animation;
	}
	
	void Start () 
	{
		if(anim != null)
		{
			anim.playAutomatically = false;
			foreach(AnimationState s in anim)
			{
				s.time = Random.Range(0.0f, 1.0f);
			}
		}
	}
}
