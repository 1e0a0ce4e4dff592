// Stand-in for the tk2d sprite toolkit: a text mesh; what shows is the text of the last Commit (the text
// it starts with is committed when it wakes).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;

	// For the host: the text on screen, null before the first Commit.
	public string committedText { get; private set; }

	void Awake() {
		Commit();
	}

	public void Commit() {
		committedText = text;
	}
}
