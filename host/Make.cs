// What the scene builders share: objects, placeholder sprites, colliders, touch zones, texts, clips.
using System.Reflection;
using UnityEngine;

static class Make {
	// The layer of towers and enemies, which the TouchWrap mask leaves out.
	public const int UnitLayer = 8;

	public static GameObject Obj(string name, GameObject parent, float x, float y) {
		GameObject o = new GameObject(name);
		if(parent != null) {
			o.transform.parent = parent.transform;
		}
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	public static tk2dSprite Sprite(string name, GameObject parent, float x, float y, string sprite) {
		GameObject o = Obj(name, parent, x, y);
		o.AddComponent<Renderer>();
		tk2dSprite s = o.AddComponent<tk2dSprite>();
		s.SetSprite(sprite);
		return s;
	}

	public static tk2dAnimatedSprite Anim(string name, GameObject parent, float x, float y) {
		GameObject o = Obj(name, parent, x, y);
		o.AddComponent<Renderer>();
		return o.AddComponent<tk2dAnimatedSprite>();
	}

	public static BoxCollider Box(GameObject o, float w, float h) {
		BoxCollider b = o.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 10);
		return b;
	}

	// A button: a TouchZone with a collider and a child sprite.
	public static TouchZone Zone(string name, GameObject parent, float x, float y, float w, float h, string sprite) {
		GameObject o = Obj(name, parent, x, y);
		Box(o, w, h);
		if(sprite != null) {
			Sprite(name + "_sprite", o, 0, 0, sprite);
		}
		return o.AddComponent<TouchZone>();
	}

	public static tk2dTextMesh Text(string name, GameObject parent, float x, float y, string text) {
		GameObject o = Obj(name, parent, x, y);
		o.AddComponent<Renderer>();
		tk2dTextMesh t = o.AddComponent<tk2dTextMesh>();
		t.text = text;
		return t;
	}

	public static AudioClip Clip(string name, float length) {
		AudioClip c = new AudioClip();
		c.name = name;
		c.length = length;
		return c;
	}

	// A source that its script plays; set playOnAwake where the scene's sound starts by itself.
	public static AudioSource Audio(GameObject o, string clip, float length) {
		AudioSource a = o.AddComponent<AudioSource>();
		a.clip = Clip(clip, length);
		a.playOnAwake = false;
		return a;
	}

	// The main camera: orthographic, a world unit is 50 pixels at 768 high, the screen's centre at the origin.
	public static Camera MainCamera(bool touch) {
		GameObject o = Obj("Main Camera", null, 0, 0);
		o.tag = "MainCamera";
		o.transform.position = new Vector3(0, 0, -100);
		Camera c = o.AddComponent<Camera>();
		c.orthographicSize = 7.68f;
		if(touch) {
			o.AddComponent<TouchWrap>().mask = ~(1 << UnitLayer);
		}
		return c;
	}

	// Sets a serialized field that the script keeps private.
	public static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
