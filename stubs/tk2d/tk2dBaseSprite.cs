// Stand-in for the tk2d sprite toolkit: the base of its sprites, with one shared sprite collection in which
// every name asked for gets an id (blank placeholder art), so the screen can show a sprite's name.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	static List<string> names = new List<string> { "" };
	static Dictionary<string, int> ids = new Dictionary<string, int> { { "", 0 } };

	public int spriteId;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	// A sprite is drawn by its object's renderer.
	protected virtual void Awake() {
		if(renderer == null) {
			gameObject.AddComponent<Renderer>();
		}
	}

	public int GetSpriteIdByName(string name) {
		return IdOf(name);
	}

	// For the host: the name of a sprite id (the empty name for id 0, a sprite never set).
	public static string SpriteName(int id) {
		return id >= 0 && id < names.Count ? names[id] : "";
	}

	// For the host: shows the sprite of that name.
	public void SetSprite(string name) {
		spriteId = IdOf(name);
	}

	internal static int IdOf(string name) {
		int id;
		if(!ids.TryGetValue(name, out id)) {
			id = names.Count;
			names.Add(name);
			ids[name] = id;
		}
		return id;
	}
}
