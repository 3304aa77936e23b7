// Stands in for the Google Play game services plugin for Android. Each call logs itself; the player
// is signed in once init is called; the world rank reaches the object named at init as a message
// that the host's part sends (the messages AndroidGPSProvider takes).

public static class PlayGameServices
{
	static bool signedIn;

	public static void init(string listener) { SdkCall.Log("PlayGameServices.init", listener); signedIn = true; }
	public static bool isSignedIn() { SdkCall.Log("PlayGameServices.isSignedIn"); return signedIn; }
	public static string getLocalPlayerName() { SdkCall.Log("PlayGameServices.getLocalPlayerName"); return string.Empty; }
	public static void showLeaderboard(string leaderboardId) { SdkCall.Log("PlayGameServices.showLeaderboard", leaderboardId); }
	public static void showLeaderboards() { SdkCall.Log("PlayGameServices.showLeaderboards"); }
	public static void showAchievements() { SdkCall.Log("PlayGameServices.showAchievements"); }
	public static void unlockAchievement(string achievementId) { SdkCall.Log("PlayGameServices.unlockAchievement", achievementId); }
	public static void submitScore(string leaderboardId, long score) { SdkCall.Log("PlayGameServices.submitScore", leaderboardId, score); }
	public static void loadPlayerRank(string leaderboardId) { SdkCall.Log("PlayGameServices.loadPlayerRank", leaderboardId); }
}
