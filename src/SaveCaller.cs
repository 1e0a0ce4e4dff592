using UnityEngine;

/// <summary>
/// Kept across scene loads so its quit handler still runs and saves progress.
/// </summary>
public class SaveCaller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject); 
	}
	
void OnApplicationQuit () {
		PlayerPrefs.Save();
	}
}
