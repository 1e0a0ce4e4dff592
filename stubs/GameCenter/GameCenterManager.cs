// Stand-in for the Game Center plug-in's event hub: no player signs in here, so nothing raises its events.
using System;
using System.Collections.Generic;

public static class GameCenterManager {
#pragma warning disable 67
	public static event Action playerAuthenticated;
	public static event Action<List<GameCenterAchievementMetadata>> achievementMetadataLoaded;
#pragma warning restore 67
}
