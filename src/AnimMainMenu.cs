/*
 * Pulses the object endlessly, scaling it to 30 and back over 0.6-second legs.
 */
using UnityEngine;

public class AnimMainMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(30,30,30),"time", 0.6,"looptype",iTween.LoopType.pingPong));
	}
}
