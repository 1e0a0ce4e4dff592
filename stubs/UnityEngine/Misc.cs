// Stand-in for the game engine's scripting API (UnityEngine): Time, Input, Screen, Application, Resources, PlayerPrefs, Debug, Gizmos, GUI, Touch, KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1;
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		// unscaled clock: 1/60 s a frame whatever the time scale
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}

	public static class Input
	{
		static Vector3 s_Mouse, s_MouseNext;
		static bool s_Down, s_WasDown, s_DownNext;
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysBefore = new HashSet<KeyCode>(), s_KeysNext = new HashSet<KeyCode>();

		internal static void SetMouse(Vector3 p, bool pressed) { s_MouseNext = p; s_DownNext = pressed; }
		internal static void SetKey(KeyCode k, bool pressed) { if (pressed) s_KeysNext.Add(k); else s_KeysNext.Remove(k); }
		internal static void BeginFrame()
		{
			s_Mouse = s_MouseNext;
			s_WasDown = s_Down;
			s_Down = s_DownNext;
			s_KeysBefore = s_Keys;
			s_Keys = new HashSet<KeyCode>(s_KeysNext);
		}

		public static Vector3 mousePosition { get { return s_Mouse; } }
		/// <summary>
		/// Only button 0 is tracked here, so any other button number always gives false, here and
		/// in GetMouseButtonUp. Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down && !s_WasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Down && s_WasDown; }
		public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_KeysBefore.Contains(key); }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Screen
	{
		static int s_Width = 1024, s_Height = 768;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		/// <summary>
		/// The fullscreen argument is ignored, and only the size is stored. Unity also switches the
		/// window to or from fullscreen.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static int targetFrameRate { get; set; }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.SceneCount) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.RequestLoad(index);
		}
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.RequestLoad(index);
		}
		public static void Quit() { Engine.Quit(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.GetPrefab(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject g = Engine.GetPrefab(path);
			if (g == null) return null;
			if (systemTypeInstance.IsInstanceOfType(g)) return g;
			if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
			return null;
		}
	}

	// a plain text file at PlayerPrefs.path, one key=value a line, read on first use
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> s_Data;
		static string s_LoadedFrom;

		static Dictionary<string, string> Data
		{
			get
			{
				if (s_Data != null && s_LoadedFrom == path) return s_Data;
				s_Data = new Dictionary<string, string>();
				s_LoadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int i = line.IndexOf('=');
						if (i > 0) s_Data[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return s_Data;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return Data.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Data[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return Data.TryGetValue(key, out s) ? s : defaultValue;
		}
		public static void SetString(string key, string value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void Save()
		{
			List<string> keys = new List<string>(Data.Keys);
			keys.Sort(StringComparer.Ordinal);
			List<string> lines = new List<string>();
			foreach (string k in keys) lines.Add(k + "=" + s_Data[k]);
			File.WriteAllLines(path, lines);
		}
	}

	// the log is standard error
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	// editor drawing: nothing to do here
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	// immediate-mode GUI; y runs down from the top of the screen
	public static class GUI
	{
		public static List<(string text, Rect rect)> drawnButtons = new List<(string text, Rect rect)>();
		public static List<(string image, Rect rect)> drawnLabels = new List<(string image, Rect rect)>();
		static List<(string text, Rect rect)> s_Drawing = new List<(string text, Rect rect)>();
		static List<(string image, Rect rect)> s_Labels = new List<(string image, Rect rect)>();

		static bool s_Taken;

		internal static void BeginFrame() { s_Drawing = new List<(string text, Rect rect)>(); s_Labels = new List<(string image, Rect rect)>(); s_Taken = false; }
		internal static void EndFrame() { drawnButtons = s_Drawing; drawnLabels = s_Labels; }

		static bool Released(Rect r)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			return r.Contains(new Vector2(m.x, Screen.height - m.y));
		}
		/// <summary>
		/// A release inside the rect counts even when the press began elsewhere. A Unity button
		/// also needs the press to start on that same button.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			s_Drawing.Add((text, position));
			// one click is taken by the first button drawn under the mouse in the frame
			if (s_Taken || !Released(position)) return false;
			return s_Taken = true;
		}
		public static void Label(Rect position, Texture image) { s_Labels.Add((image.name, position)); }
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
