// Stand-in for NGUI's UILabel: a text label; the screen shows its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
