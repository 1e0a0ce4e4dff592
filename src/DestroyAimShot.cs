/*
 * Pulses the marker to 1.8 scale in 0.3-second legs, pins its depth at z 4.5, and removes it after
 * 2.2 seconds.
 */
using UnityEngine;

public class DestroyAimShot : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.8f,1.8f,1.8f),"time",0.3f, "looptype",iTween.LoopType.pingPong));
		Destroy(gameObject,2.2f);
		transform.position = new Vector3(transform.position.x,transform.position.y,4.5f);

	}
	
}
