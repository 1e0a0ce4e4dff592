// Stand-in for NGUI's UICamera, the click dispatcher on a menu camera: when the mouse button is pressed and
// released over the same collider, seen from this camera, OnClick is sent to that collider's object.
using UnityEngine;

public class UICamera : MonoBehaviour {
	GameObject pressed;

	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			pressed = Hovered();
		}
		if(Input.GetMouseButtonUp(0)) {
			GameObject released = Hovered();
			if(pressed != null && released == pressed) {
				pressed.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			}
			pressed = null;
		}
	}

	GameObject Hovered() {
		RaycastHit hit;
		if(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit)) {
			return hit.collider.gameObject;
		}
		return null;
	}
}
