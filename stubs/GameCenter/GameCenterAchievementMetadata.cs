// Stand-in for the Game Center plug-in's achievement description; nothing reads one, so it has no members.
public class GameCenterAchievementMetadata {
}
