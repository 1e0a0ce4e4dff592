using UnityEngine;

public class DDOL : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Passing the component still keeps its whole GameObject across scene loads.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
