// The start: does the engine player's part. It registers the scenes and prefabs, loads scene 0, runs the
// frames and turns typed commands into mouse and key input; `look` prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

static class Program {
	/// <summary>
	/// The first argument, if given, becomes PlayerPrefs.path before any key is checked, so the
	/// curLang default below is tested against that path's prefs.
	/// </summary>
	static int Main(string[] args) {
		if(args.Length > 0) {
			PlayerPrefs.path = args[0];
		}
		// A fresh install plays in English until the prefs file says otherwise.
		if(!PlayerPrefs.HasKey("curLang")) {
			PlayerPrefs.SetString("curLang", "English");
		}
		Scenes.Register();
		Engine.LoadFirstScene();
		Engine.Frame();
		string line;
		// Output is flushed around each command so a process reading the pipe sees each reply at
		// once.
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			Console.Out.Flush();
			Run(line.Trim());
			Console.Out.Flush();
		}
		if(!Engine.QuitRequested) {
			Application.Quit();
		}
		return 0;
	}

	static void Run(string line) {
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) {
			return;
		}
		float x, y;
		switch(w[0]) {
		case "look":
			Console.Write(Look());
			return;
		case "tap":
			// The name is the rest of the line after the first space, so it may hold spaces.
			string name = line.Substring(line.IndexOf(' ') + 1).Trim();
			// Only an exact name match whose screen point lies on the screen counts, and the first
			// such live object wins; a bare tap finds nothing.
			GameObject o = w.Length > 1 ? Engine.LiveObjects().FirstOrDefault(g => g.name == name && OnScreen(ScreenPoint(g))) : null;
			if(o == null) {
				Console.WriteLine("no live object named " + name + " on the screen");
				return;
			}
			Press(ScreenPoint(o));
			return;
		case "click":
			// X and Y are screen pixels with the origin at the bottom left, as ScreenPoint and
			// Look give them.
			if(w.Length != 3 || !Num(w[1], out x) || !Num(w[2], out y)) {
				Console.WriteLine("click takes two numbers: click X Y");
				return;
			}
			Press(new Vector3(x, y, 0));
			return;
		case "key":
			KeyCode k;
			// Enum.TryParse is case-sensitive here and also takes digits, so IsDefined turns away
			// a number that names no KeyCode.
			if(w.Length != 2 || !Enum.TryParse(w[1], out k) || !Enum.IsDefined(typeof(KeyCode), k)) {
				Console.WriteLine("no key named " + (w.Length > 1 ? w[1] : ""));
				return;
			}
			// The key is down for one frame and up on the next, so the press and the release each
			// get a frame.
			Engine.SetKey(k, true);
			Engine.Frame();
			Engine.SetKey(k, false);
			Engine.Frame();
			return;
		case "wait":
			if(w.Length != 2 || !Num(w[1], out x) || x < 0) {
				Console.WriteLine("wait takes a number of seconds: wait S");
				return;
			}
			// Seconds become frames at 60 a second: wait 1.5 runs 90 frames, wait 0.005 rounds to
			// 0 and runs none.
			for(int i = Mathf.RoundToInt(x * 60); i > 0 && !Engine.QuitRequested; i--) {
				Engine.Frame();
			}
			return;
		case "quit":
			Application.Quit();
			return;
		}
		Console.WriteLine("unknown command: " + w[0]);
	}

	static bool Num(string s, out float v) {
		// The invariant culture makes 1.5 parse the same under any locale; NaN and infinities are
		// turned away.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) && !float.IsNaN(v) && !float.IsInfinity(v);
	}

	// A player's click: the mouse goes there, down on one frame and up on the next.
	static void Press(Vector3 p) {
		Engine.SetMouse(p, false);
		Engine.Frame();
		Engine.SetMouse(p, true);
		Engine.Frame();
		Engine.SetMouse(p, false);
		Engine.Frame();
	}

	// An object's screen point: its collider's centre, else its position.
	static Vector3 ScreenPoint(GameObject o) {
		Vector3 p = o.transform.position;
		BoxCollider b = o.GetComponent<BoxCollider>();
		SphereCollider s = o.GetComponent<SphereCollider>();
		if(b != null) {
			p = o.transform.TransformPoint(b.center);
		} else if(s != null) {
			p = o.transform.TransformPoint(s.center);
		}
		Camera cam = Camera.main;
		return cam != null ? cam.WorldToScreenPoint(p) : p;
	}

	static bool OnScreen(Vector3 p) {
		return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	static string Look() {
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("scene {0} {1}x{2}\n", Application.loadedLevelName, Screen.width, Screen.height);
		Camera cam = Camera.main;
		foreach(GameObject o in Engine.LiveObjects()) {
			Renderer r = o.GetComponent<Renderer>();
			tk2dBaseSprite sprite = o.GetComponent<tk2dBaseSprite>();
			string text = Text(o);
			Vector3 scale = o.transform.lossyScale;
			// Skipped: a renderer that is off, no renderer and no text, a fully transparent
			// sprite, or a scale under 0.05 on x or y; a UILabel without a Renderer is still
			// listed.
			if((r == null || !r.enabled) && (r != null || text == null) || sprite != null && sprite.color.a <= 0 || Math.Abs(scale.x) < 0.05f || Math.Abs(scale.y) < 0.05f) {
				continue;
			}
			// Unlike tap, this uses the transform's position, not the collider centre.
			Vector3 p = cam != null ? cam.WorldToScreenPoint(o.transform.position) : o.transform.position;
			if(!OnScreen(p)) {
				continue;
			}
			sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1:0},{2:0}", o.name, p.x, p.y);
			if(sprite != null) {
				sb.Append(" sprite ").Append(tk2dBaseSprite.SpriteName(sprite.spriteId));
			}
			if(text != null) {
				sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
			}
			sb.Append('\n');
		}
		foreach(var b in GUI.drawnButtons) {
			// GUI rects count y from the top, so the centre is flipped: a button at y 100, 40
			// high, on a 768 screen prints 648.
			sb.AppendFormat(CultureInfo.InvariantCulture, "button \"{0}\" {1:0},{2:0}\n", b.text.Replace("\n", "\\n"), b.rect.x + b.rect.width / 2, Screen.height - (b.rect.y + b.rect.height / 2));
		}
		foreach(var l in GUI.drawnLabels) {
			sb.AppendFormat(CultureInfo.InvariantCulture, "label {0} {1:0},{2:0}\n", l.image, l.rect.x + l.rect.width / 2, Screen.height - (l.rect.y + l.rect.height / 2));
		}
		return sb.ToString();
	}

	static string Text(GameObject o) {
		tk2dTextMesh t = o.GetComponent<tk2dTextMesh>();
		if(t != null && t.committedText != null) {
			return t.committedText;
		}
		UILabel l = o.GetComponent<UILabel>();
		return l != null ? l.text : null;
	}
}
