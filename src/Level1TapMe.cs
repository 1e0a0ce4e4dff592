using UnityEngine;

/// <summary>
/// The level-one hint that points at the wave call button.
/// </summary>
public class Level1TapMe : MonoBehaviour {
	
	public static Level1TapMe Instance() {
		return GameObject.FindObjectOfType(typeof(Level1TapMe)) as Level1TapMe;
	}
	
	public void Kaboom() {
		GameObject.Destroy(gameObject);
	}
}
