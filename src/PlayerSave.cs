using UnityEngine;

/// <summary>
/// The save store; every value is kept in PlayerPrefs.
/// </summary>
public static class PlayerSave {
	
	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key);
	}
	
	public static int GetInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	
	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
	
	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}
	
	public static void DeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);
	}
	
	public static void Save() {
		PlayerPrefs.Save();
	}
}
