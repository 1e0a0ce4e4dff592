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
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		// unscaled clock: 1/60 s a frame whatever the time scale
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
		public static int frameCount { get { return Engine.frameCount; } }
		public static float fixedDeltaTime = 0.02f;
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
		public static bool GetMouseButton(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down && !s_WasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Down && s_WasDown; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_KeysBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_KeysBefore.Contains(key); }
		public static bool anyKey { get { return s_Keys.Count > 0 || s_Down; } }
		public static bool anyKeyDown
		{
			get
			{
				if (s_Down && !s_WasDown) return true;
				foreach (KeyCode k in s_Keys) if (!s_KeysBefore.Contains(k)) return true;
				return false;
			}
		}
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool multiTouchEnabled { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Screen
	{
		static int s_Width = 1024, s_Height = 768;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static bool fullScreen { get; set; }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			fullScreen = fullscreen;
		}
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static int levelCount { get { return Engine.SceneCount; } }
		public static bool isLoadingLevel { get { return Engine.LoadPending; } }
		public static int targetFrameRate { get; set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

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
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s;
			float v;
			return Data.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static void SetFloat(string key, float value) { Data[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return Data.TryGetValue(key, out s) ? s : defaultValue;
		}
		public static void SetString(string key, string value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void DeleteAll() { Data.Clear(); }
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
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	// editor drawing: nothing to do here
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	// immediate-mode GUI; y runs down from the top of the screen
	public static class GUI
	{
		public static List<(string text, Rect rect)> drawnButtons = new List<(string text, Rect rect)>();
		static List<(string text, Rect rect)> s_Drawing = new List<(string text, Rect rect)>();
		public static Color color = Color.white;
		public static int depth;

		internal static void BeginFrame() { s_Drawing = new List<(string text, Rect rect)>(); }
		internal static void EndFrame() { drawnButtons = s_Drawing; }

		static bool Released(Rect r)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			return r.Contains(new Vector2(m.x, Screen.height - m.y));
		}
		public static bool Button(Rect position, string text)
		{
			s_Drawing.Add((text, position));
			return Released(position);
		}
		public static bool Button(Rect position, Texture image)
		{
			s_Drawing.Add((image == null ? "" : image.name, position));
			return Released(position);
		}
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
	}
}
