/*
 * Turns off automatic playback and sets every clip state of this object's Animation to animSpeed
 * at start.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour 
{
	Animation anim;
	
	public float animSpeed = 1.0f;
	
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
				s.speed = animSpeed;
			}
		}
	}
}
