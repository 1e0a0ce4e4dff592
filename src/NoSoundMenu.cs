/*
 * Mutes all audio unless SoundController reports music active.
 */
using UnityEngine;

public class NoSoundMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if ( !SoundController.IsMusicActive() ) {
			AudioListener.volume = 0f;
		} else {
			AudioListener.volume = 1f;
		}	
	}
	
}
