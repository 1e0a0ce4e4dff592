// Stand-in for the Game Center plug-in's calls: each writes what it was asked to the log.
using System.Globalization;
using UnityEngine;

public static class GameCenterBinding {
	public static void authenticateLocalPlayer() {
		Debug.Log("game center: authenticate local player");
	}

	public static void loadProfilePhotoForLocalPlayer() {
		Debug.Log("game center: load profile photo for local player");
	}

	public static void retrieveAchievementMetadata() {
		Debug.Log("game center: retrieve achievement metadata");
	}

	public static void getAchievements() {
		Debug.Log("game center: get achievements");
	}

	public static void reportAchievement(string achievementId, float percentComplete) {
		Debug.Log("achievement " + achievementId + " " + percentComplete.ToString(CultureInfo.InvariantCulture) + "%");
	}

	public static void showCompletionBannerForAchievements() {
		Debug.Log("game center: show completion banner for achievements");
	}
}
