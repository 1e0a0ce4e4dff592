/*
 * Stops the legacy Animation from playing on its own and sets every clip's playback speed to
 * animSpeed at start.
 */
using UnityEngine;

public class AnimationSpeedI : MonoBehaviour {

	public float animSpeed = 1.0f;
	Animation anim;
 
	void Awake () {
		anim = animation;
	}

	void Start () {
		if (anim != null) {
			anim.playAutomatically = false;
			
			foreach(AnimationState state in anim){
				
				state.speed = animSpeed;
			}
		}
	}
	
}
