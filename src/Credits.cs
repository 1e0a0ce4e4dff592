/*
 * Loads the scene named "02_Menu" when this object receives OnClick.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	void OnClick () {
        Application.LoadLevel("02_Menu");
	}
	
}
