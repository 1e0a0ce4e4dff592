/*
 * Pulses the object down to 0.85 scale and back, 0.4 seconds per leg, forever.
 */
using UnityEngine;

public class TapToStartAnim : MonoBehaviour {
	
		// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.85f,0.85f,0.85f),"time",0.4, "looptype",iTween.LoopType.pingPong));
	}

	void Update () {
	}
}
