// Stand-in for the iTween tween library: each tween is a component on the tweened object, moved on by its
// Update in game time (or on the unscaled clock with ignoretimescale); the easing curves are all linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeInCubic, easeInSine, easeOutSine, easeOutBounce, easeInOutBounce }
	public enum LoopType { none, pingPong }

	string kind;
	Hashtable args;
	float time, delay, elapsed, lastReal;
	bool ignoreTimeScale, started, stopped;
	LoopType loopType;
	Vector3 from, to;
	Vector3[] path;
	float turned;
	tk2dBaseSprite[] sprites;
	float[] alphas;
	float alpha;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) {
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, "MoveTo", args);
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time) {
		MoveBy(target, Hash("amount", amount, "time", time));
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		Launch(target, "MoveBy", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, "ScaleTo", args);
	}

	public static void FadeTo(GameObject target, float alpha, float time) {
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	public static void FadeTo(GameObject target, Hashtable args) {
		Launch(target, "FadeTo", args);
	}

	// amount is in whole turns: 0.5 on x is half a turn about x.
	public static void RotateBy(GameObject target, Hashtable args) {
		Launch(target, "RotateBy", args);
	}

	// A running tween of the same kind is replaced, unless it was asked with the same arguments: then the
	// new one is dropped.
	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach(Component c in target.GetComponents(typeof(iTween))) {
			iTween old = (iTween)c;
			if(old.stopped || old.kind != kind) {
				continue;
			}
			if(Same(old.args, args)) {
				return;
			}
			old.stopped = true;
			Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		t.loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.lastReal = Time.realtimeSinceStartup;
	}

	static bool Same(Hashtable a, Hashtable b) {
		if(a.Count != b.Count) {
			return false;
		}
		foreach(DictionaryEntry e in a) {
			if(!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) {
				return false;
			}
		}
		return true;
	}

	void Update() {
		if(stopped) {
			return;
		}
		float now = Time.realtimeSinceStartup;
		elapsed += ignoreTimeScale ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if(elapsed < delay) {
			return;
		}
		if(!started) {
			started = true;
			Begin();
		}
		// p: how far along the value is, from 0 to 1; a tween of time 0 ends on its first update.
		float p = 1f;
		bool end = loopType == LoopType.none;
		if(time > 0) {
			float c = (elapsed - delay) / time;
			if(loopType == LoopType.none) {
				end = c >= 0.9999f;
				p = end ? 1f : c;
			} else {
				float k = Mathf.Floor(c);
				p = ((int)k) % 2 == 0 ? c - k : 1f - (c - k);
			}
		}
		Apply(p);
		if(end) {
			Complete();
		}
	}

	// The start values are taken when the tween starts, after its delay.
	void Begin() {
		switch(kind) {
		case "MoveTo":
			if(args.Contains("path")) {
				path = args["path"] as Vector3[];
				if(path == null) {
					path = iTweenPath.GetPath((string)args["path"]);
				}
			}
			from = transform.position;
			to = Axes(args.Contains("position") ? (Vector3)args["position"] : from);
			break;
		case "MoveBy":
			from = transform.position;
			to = from + transform.rotation * Axes(args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero);
			break;
		case "ScaleTo":
			from = transform.localScale;
			to = Axes(args.Contains("scale") ? (Vector3)args["scale"] : from);
			break;
		case "RotateBy":
			to = Axes(args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero) * 360f;
			break;
		case "FadeTo":
			sprites = GetComponentsInChildren<tk2dBaseSprite>();
			alphas = new float[sprites.Length];
			for(int i = 0; i < sprites.Length; i++) {
				alphas[i] = sprites[i].color.a;
			}
			alpha = Convert.ToSingle(args.Contains("alpha") ? args["alpha"] : args["amount"]);
			break;
		}
	}

	// The x, y and z keys set one axis of the value.
	Vector3 Axes(Vector3 v) {
		if(args.Contains("x")) {
			v.x = Convert.ToSingle(args["x"]);
		}
		if(args.Contains("y")) {
			v.y = Convert.ToSingle(args["y"]);
		}
		if(args.Contains("z")) {
			v.z = Convert.ToSingle(args["z"]);
		}
		return v;
	}

	void Apply(float p) {
		switch(kind) {
		case "MoveTo":
		case "MoveBy":
			transform.position = path != null ? iTweenPath.PointOnLine(path, p) : Vector3.Lerp(from, to, p);
			break;
		case "ScaleTo":
			transform.localScale = Vector3.Lerp(from, to, p);
			break;
		case "RotateBy":
			transform.Rotate(to * (p - turned));
			turned = p;
			break;
		case "FadeTo":
			for(int i = 0; i < sprites.Length; i++) {
				Color c = sprites[i].color;
				c.a = Mathf.Lerp(alphas[i], alpha, p);
				sprites[i].color = c;
			}
			break;
		}
	}

	// oncomplete goes to oncompletetarget (the tweened object by default) with oncompleteparams.
	void Complete() {
		stopped = true;
		if(args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}
}
