/*
 * An empty component that only gives scenes a type to attach.
 */
using UnityEngine;

public class GCButton : MonoBehaviour {
	

	
}
