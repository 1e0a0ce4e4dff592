// Stand-in for iTween's iTweenPath: a named line through nodes (world points); paths register by name when
// they wake, and their lengths are kept in pathLengths.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public static Dictionary<string, float> pathLengths = new Dictionary<string, float>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void Awake() {
		paths[pathName] = this;
	}

	// The length of the line through the path's nodes, 0 for a name no path has.
	public static float GetPathLength(string name) {
		float length;
		if(pathLengths.TryGetValue(name, out length)) {
			return length;
		}
		iTweenPath p;
		if(!paths.TryGetValue(name, out p)) {
			return 0f;
		}
		length = 0f;
		for(int i = 1; i < p.nodes.Count; i++) {
			length += Vector3.Distance(p.nodes[i - 1], p.nodes[i]);
		}
		pathLengths[name] = length;
		return length;
	}

	// The point at fraction t of the path's length.
	public static Vector3 GetPointOnPath(string name, float t) {
		return PointOnLine(paths[name].nodes, t);
	}

	internal static Vector3[] GetPath(string name) {
		return paths[name].nodes.ToArray();
	}

	internal static Vector3 PointOnLine(IList<Vector3> points, float t) {
		float length = 0f;
		for(int i = 1; i < points.Count; i++) {
			length += Vector3.Distance(points[i - 1], points[i]);
		}
		float left = Mathf.Clamp01(t) * length;
		for(int i = 1; i < points.Count; i++) {
			float d = Vector3.Distance(points[i - 1], points[i]);
			if(left <= d && d > 0f) {
				return Vector3.Lerp(points[i - 1], points[i], left / d);
			}
			left -= d;
		}
		return points[points.Count - 1];
	}
}
