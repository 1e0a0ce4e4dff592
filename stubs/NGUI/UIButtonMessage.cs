// Stand-in for NGUI's UIButtonMessage: on a click, sends functionName to target (its own object when none).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
