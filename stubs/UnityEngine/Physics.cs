// Stand-in for the game engine's scripting API (UnityEngine): colliders, ray and sphere queries, layer masks, the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// distance along the ray to the shape grown by inflate; false when missed
		internal virtual bool Cast(Ray ray, float inflate, bool allowInside, out float distance) { distance = 0; return false; }
		internal virtual bool Touches(Vector3 center, float radius) { return false; }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		// world-space axis-aligned box around the placed, scaled (and turned) box
		public override Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 h = m_Size * 0.5f;
				Bounds b = new Bounds();
				b.center = m.MultiplyPoint3x4(m_Center);
				b.extents = new Vector3(
					Mathf.Abs(m.m00) * h.x + Mathf.Abs(m.m01) * h.y + Mathf.Abs(m.m02) * h.z,
					Mathf.Abs(m.m10) * h.x + Mathf.Abs(m.m11) * h.y + Mathf.Abs(m.m12) * h.z,
					Mathf.Abs(m.m20) * h.x + Mathf.Abs(m.m21) * h.y + Mathf.Abs(m.m22) * h.z);
				return b;
			}
		}

		internal override bool Cast(Ray ray, float inflate, bool allowInside, out float distance)
		{
			// A turned box is cast against its world-space axis-aligned bounds, so it can be hit
			// where Unity, which tests the box in its own orientation, finds nothing.
			Bounds b = bounds;
			Vector3 min = b.min - Vector3.one * inflate, max = b.max + Vector3.one * inflate;
			Vector3 o = ray.origin, d = ray.direction;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					// a box with no extent across the ray is not hit
					if (o[i] < min[i] || o[i] > max[i] || max[i] <= min[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmax < 0) return false;
			if (tmin < 0)
			{
				if (!allowInside) return false;
				tmin = 0;
			}
			distance = tmin;
			return true;
		}

		internal override bool Touches(Vector3 c, float radius)
		{
			// As in Cast, a turned box is tested by its axis-aligned bounds here, unlike Unity,
			// which tests the box as oriented.
			Bounds b = bounds;
			Vector3 min = b.min, max = b.max;
			Vector3 q = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			return (q - c).sqrMagnitude <= radius * radius;
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }

		Vector3 WorldCenter { get { return transform.TransformPoint(m_Center); } }
		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
		public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * WorldRadius * 2); } }

		internal override bool Cast(Ray ray, float inflate, bool allowInside, out float distance)
		{
			float r = WorldRadius + inflate;
			Vector3 oc = ray.origin - WorldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			distance = 0;
			if (c <= 0) return allowInside;
			float disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0) return false;
			distance = t;
			return true;
		}

		internal override bool Touches(Vector3 c, float radius)
		{
			float r = WorldRadius + radius;
			return (WorldCenter - c).sqrMagnitude <= r * r;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Collider collider { get { return m_Collider; } }
		/// <summary>
		/// This always gives the collider's own transform, while Unity gives the attached
		/// Rigidbody's transform when there is one.
		/// </summary>
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
	}

	public struct LayerMask
	{
		int m_Mask;
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (GameObject g in Engine.LiveObjects())
			{
				if ((layerMask & (1 << g.layer)) == 0) continue;
				foreach (Component c in g.m_Components)
				{
					Collider col = c as Collider;
					if (col != null && !col.m_Destroyed && col.enabled) yield return col;
				}
			}
		}

		static List<RaycastHit> Cast(Ray ray, float radius, float distance, int layerMask, bool allowInside)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				float d;
				if (!c.Cast(ray, radius, allowInside, out d) || d > distance) continue;
				RaycastHit h = new RaycastHit();
				h.m_Collider = c;
				h.m_Distance = d;
				// A sphere cast that starts inside a collider gets distance 0 and the ray origin
				// as its point here, while Unity reports the zero vector as the point for such
				// hits.
				h.m_Point = ray.GetPoint(d);
				hits.Add(h);
			}
			// Hits are sorted nearest first here, while Unity's SphereCastAll returns them in no
			// set order.
			hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
			return hits;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Cast(ray, 0, distance, layerMask, false);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (c.Touches(position, radius)) r.Add(c);
			return r.ToArray();
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance) { return SphereCastAll(origin, radius, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask)
		{
			return Cast(new Ray(origin, direction), radius, distance, layerMask, true).ToArray();
		}
	}

	// orthographic, looking along +z; its rotation is ignored
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public float far { get { return farClipPlane; } set { farClipPlane = value; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.LiveObjects())
				{
					if (g.tag != "MainCamera") continue;
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(w, Vector3.forward);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * u, c.y + (p.y - Screen.height * 0.5f) * u, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3((p.x - c.x) / u + Screen.width * 0.5f, (p.y - c.y) / u + Screen.height * 0.5f, p.z - c.z);
		}
	}
}
