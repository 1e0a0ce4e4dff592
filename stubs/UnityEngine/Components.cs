// Stand-in for the game engine's scripting API (UnityEngine): renderers, materials, textures, audio, animation, particles.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material
		{
			get
			{
				// Unity's renderer.material hands back a copy of the material made for this
				// renderer alone; this stub returns the stored Material itself and makes a new one
				// only when the list is empty, so a change reaches everything holding that
				// reference.
				if (m_Materials.Length == 0) m_Materials = new Material[] { new Material() };
				return m_Materials[0];
			}
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	public class Material : Object
	{
		[SerializeField] int m_RenderQueue = -1;
		public Material() { }
		// -1 means the shader's queue (geometry, 2000)
		public int renderQueue { get { return m_RenderQueue < 0 ? 2000 : m_RenderQueue; } set { m_RenderQueue = value; } }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here, while Unity's texture keeps them.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object
	{
		// settable so the host can give a clip its length
		public float length { get; set; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	// plays nothing; each audible start is written to the log as "sound: NAME"
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		public void Play()
		{
			if (clip == null) return;
			Announce(clip, volume);
		}
		/// <summary>
		/// Stop has an empty body here; in Unity it halts the source's playback.
		/// </summary>
		public void Stop() { }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c != null) Announce(c, volume * volumeScale);
		}
		void Announce(AudioClip c, float v)
		{
			if (mute || v <= 0 || AudioListener.volume <= 0 || AudioListener.pause) return;
			Debug.Log("sound: " + c.name);
		}
		internal override void EngineAwake()
		{
			if (playOnAwake && clip != null && enabled) Engine.QueueAutoPlay(this);
		}
	}

	public enum WrapMode { Default = 0, Loop = 2 }
	public enum PlayMode { StopSameLayer = 0 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	[Serializable]
	public class AnimationState
	{
		[SerializeField] string m_Name;
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] float m_Speed = 1;
		[SerializeField] float m_Time;
		[SerializeField] WrapMode m_WrapMode;
		[SerializeField] bool m_Enabled;

		internal AnimationState() { }
		internal AnimationState(AnimationClip clip, string name) { m_Clip = clip; m_Name = name; m_WrapMode = clip == null ? WrapMode.Default : clip.wrapMode; }
		public string name { get { return m_Name; } set { m_Name = value; } }
		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public float length { get { return m_Clip == null ? 0 : m_Clip.length; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	// keeps the states' clocks; moves nothing
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[SerializeField] List<AnimationState> m_States = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_States) if (s.name == name) return s;
				return null;
			}
		}
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s != null) m_States.Remove(s);
			m_States.Add(new AnimationState(clip, newName));
		}
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			// All other enabled states are stopped and rewound whatever their layer, whereas
			// Unity's StopSameLayer stops only the states on the same layer.
			foreach (AnimationState s in m_States)
				if (s != state && s.enabled) { s.enabled = false; s.time = 0; }
			state.enabled = true;
			return true;
		}

		internal override void EngineAwake()
		{
			if (playAutomatically && enabled) Play();
		}
		internal override void EngineUpdate()
		{
			if (!enabled) return;
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (w == WrapMode.Default && s.length > 0 && s.time >= s.length)
				{
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool playOnAwake = true;
		bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { Set(withChildren, true); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Set(withChildren, false); }
		void Set(bool withChildren, bool playing)
		{
			if (!withChildren) { m_Playing = playing; return; }
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = playing;
		}
		internal override void EngineAwake()
		{
			if (playOnAwake) m_Playing = true;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
