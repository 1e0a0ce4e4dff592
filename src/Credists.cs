using UnityEngine;

public class Credists : MonoBehaviour {
	

	private float speed = 0.3f;

	
	// Update is called once per frame
	void Update () {
		
		transform.position += Vector3.up * speed * Time.deltaTime;
		
		
		// Scrolling stops once local height reaches 1925, and speed stays zero afterwards.
		if(transform.localPosition.y >= 1925){
			Debug.Log ("koniec logo");
			speed = 0;
		}
		
	}
}
