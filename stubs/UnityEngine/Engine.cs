// Stand-in for the game engine's scripting API (UnityEngine): the player loop, scenes, messages, coroutines, copying and destroying objects; Engine is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, scaled by Time.timeScale for game time, whereas
		/// Unity's frame time follows the real clock.
		/// </summary>
		public const float FrameSeconds = 1f / 60f;

		static readonly List<GameObject> s_All = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly List<Component> s_PendingAwake = new List<Component>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> s_TimedDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<AudioSource> s_AutoPlay = new List<AudioSource>();
		static int s_BuildDepth;
		static int s_PendingLevel = -1;
		static GameObject s_Hovered;

		internal static int frameCount;
		internal static double time, realtime;
		internal static float deltaTime = FrameSeconds;
		internal static int loadedLevel;
		internal static string loadedLevelName = "";

		public static bool QuitRequested;

		// ---- host API ----

		public static void RegisterScene(string name, Action build) { s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void RegisterPrefab(string path, GameObject prefab) { s_Prefabs[path] = prefab; }
		public static GameObject CreatePrefab(string name)
		{
			GameObject g = new GameObject(name);
			g.m_IsPrefab = true;
			return g;
		}

		public static void Build(Action make)
		{
			s_BuildDepth++;
			try { make(); }
			finally { s_BuildDepth--; }
			if (s_BuildDepth > 0) return;
			while (s_PendingAwake.Count > 0)
			{
				Component[] list = s_PendingAwake.ToArray();
				s_PendingAwake.Clear();
				foreach (Component c in list)
					if (!c.m_Destroyed && !c.m_Awoken && IsLive(c.m_GameObject)) AwakeComponent(c);
			}
		}

		public static void LoadFirstScene() { LoadNow(0); }

		public static void SetMouse(Vector3 screenPos, bool pressed) { Input.SetMouse(screenPos, pressed); }
		public static void SetKey(KeyCode key, bool pressed) { Input.SetKey(key, pressed); }

		public static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject g in s_All.ToArray())
				if (IsLive(g)) yield return g;
		}

		public static void Frame()
		{
			frameCount++;
			realtime += FrameSeconds;
			deltaTime = FrameSeconds * Time.timeScale;
			time += deltaTime;
			Input.BeginFrame();
			UpdateMouseOver();

			List<Component> comps = new List<Component>();
			foreach (GameObject g in LiveObjects()) comps.AddRange(g.m_Components);

			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Started || !mb.m_Awoken || !Runs(mb)) continue;
				mb.m_Started = true;
				MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
				if (m == null) continue;
				IEnumerator e = Call(mb, m, null) as IEnumerator;
				if (e != null) StartCoroutine(mb, e, "Start");
			}
			foreach (AudioSource a in s_AutoPlay.ToArray())
				if (!a.m_Destroyed && IsLive(a.m_GameObject)) a.Play();
			s_AutoPlay.Clear();

			foreach (Component c in comps)
			{
				if (c.m_Destroyed || !IsLive(c.m_GameObject)) continue;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) { c.EngineUpdate(); continue; }
				if (!mb.m_Started || !mb.enabled) continue;
				MethodInfo m = FindMethod(mb.GetType(), "Update", 0);
				if (m != null) Call(mb, m, null);
			}

			RunCoroutines();

			GUI.BeginFrame();
			// OnGUI runs once a frame here; Unity calls it several times a frame, once for each
			// GUI event such as layout and repaint.
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.m_Started || !Runs(mb)) continue;
				MethodInfo m = FindMethod(mb.GetType(), "OnGUI", 0);
				if (m != null) Call(mb, m, null);
			}
			GUI.EndFrame();

			foreach (KeyValuePair<Object, double> d in s_TimedDestroys.ToArray())
				if (time >= d.Value - 1e-6)
				{
					s_TimedDestroys.Remove(d);
					s_DestroyQueue.Add(d.Key);
				}
			FlushDestroyQueue();

			if (s_PendingLevel >= 0)
			{
				int level = s_PendingLevel;
				s_PendingLevel = -1;
				LoadNow(level);
			}
		}

		// ---- liveness ----

		internal static void Register(GameObject g) { s_All.Add(g); }

		internal static bool IsLive(GameObject g)
		{
			for (; ; )
			{
				if (g.m_Destroyed || !g.m_Active) return false;
				Transform p = g.m_Transform.m_Parent;
				if (p == null) return !g.m_IsPrefab;
				g = p.m_GameObject;
			}
		}
		internal static bool ActiveInHierarchy(GameObject g)
		{
			for (Transform t = g.m_Transform; t != null; t = t.m_Parent)
				if (!t.m_GameObject.m_Active) return false;
			return true;
		}
		static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && IsLive(mb.m_GameObject); }

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (nowActive) { AwakeTree(g); return; }
			foreach (Coroutine co in s_Coroutines)
				if (!co.m_Done && !IsLive(co.m_Owner.m_GameObject)) co.m_Done = true;
		}

		// ---- Awake ----

		internal static void RequestAwake(Component c)
		{
			if (s_BuildDepth > 0) s_PendingAwake.Add(c);
			else if (IsLive(c.m_GameObject)) AwakeComponent(c);
		}
		static void AwakeTree(GameObject g)
		{
			if (!IsLive(g)) return;
			foreach (Component c in g.m_Components.ToArray())
				if (!c.m_Awoken && !c.m_Destroyed) RequestAwake(c);
			foreach (Transform t in g.m_Transform.m_Children.ToArray()) AwakeTree(t.m_GameObject);
		}
		static void AwakeComponent(Component c)
		{
			c.m_Awoken = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) { c.EngineAwake(); return; }
			MethodInfo m = FindMethod(mb.GetType(), "Awake", 0);
			if (m != null) Call(mb, m, null);
		}
		internal static void QueueAutoPlay(AudioSource a) { s_AutoPlay.Add(a); }

		// ---- messages ----

		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		// the most derived method of that name (any access) with argc parameters (-1: any)
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			(Type, string, int) key = (type, name, argc);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (argc < 0 || m.GetParameters().Length == argc)) { found = m; break; }
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		static void Broadcast(GameObject g, string name, object[] args)
		{
			foreach (Component c in g.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
				if (m != null) Call(mb, m, args);
			}
		}

		internal static void SendMessage(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!IsLive(g)) return;
			bool received = false;
			foreach (Component c in g.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = hasValue ? (FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0)) : (FindMethod(mb.GetType(), name, 0) ?? FindMethod(mb.GetType(), name, 1));
				if (m == null) continue;
				received = true;
				if (m.GetParameters().Length == 0) Call(mb, m, null);
				else
				{
					Type pt = m.GetParameters()[0].ParameterType;
					object arg = value;
					if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
					Call(mb, m, new object[] { arg });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void UpdateMouseOver()
		{
			GameObject now = null;
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) now = hit.collider.gameObject;
			if (ReferenceEquals(now, s_Hovered)) return;
			GameObject old = s_Hovered;
			s_Hovered = now;
			if (old != null && IsLive(old)) Broadcast(old, "OnMouseExit", null);
			if (now != null) Broadcast(now, "OnMouseEnter", null);
		}

		// ---- coroutines ----

		internal static string IteratorName(IEnumerator e)
		{
			string n = e.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!IsLive(owner.m_GameObject))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Routine = routine;
			co.m_Owner = owner;
			co.m_Name = name;
			Step(co);
			if (!co.m_Done) s_Coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.m_Done = true; return; }
			object y = co.m_Routine.Current;
			co.m_ResumeFrame = frameCount + 1;
			co.m_WaitUntil = 0;
			co.m_WaitFor = null;
			// Any other yielded value only waits for the next frame, while Unity gives some yield
			// instructions, such as WaitForEndOfFrame, their own timing.
			if (y is WaitForSeconds) co.m_WaitUntil = time + ((WaitForSeconds)y).m_Seconds;
			else if (y is Coroutine) co.m_WaitFor = (Coroutine)y;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !IsLive(co.m_Owner.m_GameObject)) { co.m_Done = true; continue; }
				if (frameCount < co.m_ResumeFrame || time < co.m_WaitUntil - 1e-6) continue;
				if (co.m_WaitFor != null && !co.m_WaitFor.m_Done) continue;
				Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in s_Coroutines)
				if (ReferenceEquals(co.m_Owner, owner) && (name == null || co.m_Name == name)) co.m_Done = true;
		}

		// ---- destroying ----

		internal static void Destroy(Object obj, float delay)
		{
			if (Object.IsNull(obj)) return;
			if (delay > 0) s_TimedDestroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
			else s_DestroyQueue.Add(obj);
		}

		static void FlushDestroyQueue()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] list = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
		}

		internal static void Compact()
		{
			s_All.RemoveAll(g => g.m_Destroyed);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g, tree);
				foreach (GameObject x in tree)
					foreach (Component c in x.m_Components.ToArray())
						if (c is MonoBehaviour && c.m_Awoken && !c.m_Destroyed)
						{
							MethodInfo m = FindMethod(c.GetType(), "OnDestroy", 0);
							if (m != null) Call((MonoBehaviour)c, m, null);
						}
				foreach (GameObject x in tree)
				{
					x.m_Destroyed = true;
					foreach (Component c in x.m_Components) c.m_Destroyed = true;
				}
				Transform p = g.m_Transform.m_Parent;
				if (p != null) p.m_Children.Remove(g.m_Transform);
				return;
			}
			if (o is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is MonoBehaviour && comp.m_Awoken)
				{
					MethodInfo m = FindMethod(comp.GetType(), "OnDestroy", 0);
					if (m != null) Call((MonoBehaviour)comp, m, null);
				}
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			o.m_Destroyed = true;
		}

		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.m_Transform.m_Children) Collect(t.m_GameObject, into);
		}

		// ---- scenes ----

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < s_Scenes.Count; i++) if (s_Scenes[i].Key == name) return i;
			return -1;
		}
		internal static int SceneCount { get { return s_Scenes.Count; } }
		internal static void RequestLoad(int index) { s_PendingLevel = index; }

		static void LoadNow(int index)
		{
			foreach (GameObject g in s_All.ToArray())
				if (!g.m_Destroyed && g.m_Transform.m_Parent == null && !g.m_IsPrefab && !g.m_Kept) DestroyNow(g);
			Compact();
			s_Hovered = null;
			loadedLevel = index;
			loadedLevelName = s_Scenes[index].Key;
			Build(s_Scenes[index].Value);
			object[] args = new object[] { index };
			foreach (GameObject g in LiveObjects()) Broadcast(g, "OnLevelWasLoaded", args);
			FlushDestroyQueue();
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			foreach (GameObject g in LiveObjects()) Broadcast(g, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		internal static GameObject GetPrefab(string path)
		{
			GameObject g;
			return s_Prefabs.TryGetValue(path, out g) ? g : null;
		}

		// ---- copying (Instantiate), as the engine's serializer copies ----
#pragma warning disable SYSLIB0050

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).m_GameObject;
			if (src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<Component> pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);
			root.m_Name = src.m_Name + "(Clone)";
			if (place)
			{
				root.m_Transform.localPosition = position;
				root.m_Transform.localRotation = rotation;
			}
			AwakeTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.m_Name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_Active = src.m_Active;
			map[src] = g;
			map[src.m_Transform] = g.m_Transform;
			pairs.Add(src.m_Transform);
			pairs.Add(g.m_Transform);
			if (parent != null)
			{
				g.m_Transform.m_Parent = parent;
				parent.m_Children.Add(g.m_Transform);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform t in src.m_Transform.m_Children) CloneTree(t.m_GameObject, g.m_Transform, map, pairs);
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), f.FieldType, map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && ElementSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return ElementSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
			return !t.IsAbstract && !t.IsGenericType && !t.IsInterface && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly;
		}
		static bool ElementSerializable(Type e)
		{
			if (e.IsArray || (e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>))) return false;
			return Serializable(e);
		}

		static object CloneValue(object v, Type type, Dictionary<object, object> map, int depth)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				object m;
				return v != null && map.TryGetValue(v, out m) ? m : v;
			}
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				Array a = v as Array;
				Array r = Array.CreateInstance(e, a == null ? 0 : a.Length);
				for (int i = 0; i < r.Length; i++) r.SetValue(CloneValue(a.GetValue(i), e, map, depth), i);
				return r;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				IList l = v as IList;
				IList r = (IList)Activator.CreateInstance(type);
				if (l != null) foreach (object x in l) r.Add(CloneValue(x, e, map, depth));
				return r;
			}
			if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return v;
			// a [Serializable] class or struct: a new instance of the field's type, never null
			if (depth >= 7) return type.IsValueType ? Activator.CreateInstance(type) : null;
			object n = Activator.CreateInstance(type, true);
			if (v != null) CopyFields(v, n, map, depth + 1);
			else if (!type.IsValueType) CopyFields(n, n, map, depth + 1);
			return n;
		}

#pragma warning restore SYSLIB0050
		// ---- helpers ----

		internal static T[] Cast<T>(Component[] a)
		{
			T[] r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
			return r;
		}
	}
}
