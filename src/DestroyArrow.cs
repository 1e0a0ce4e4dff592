using UnityEngine;

public class DestroyArrow : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// Shrinks to nothing over 8 seconds, but the object itself stays.
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time", 8));
		
	}
}
