// Stands in for Amazon's GameCircle SDK's Unity binding: the client (AGSClient), leaderboards and
// achievements, and the manager component that the native side reaches. Each call logs itself. The
// service is ready once Init is called, until the host's part reports it not ready; the native
// side's callbacks (the service ready and not ready events, a player's score, the achievement
// list) are raised by the host's part through the method of the same name as the event.
using System.Collections.Generic;
using UnityEngine;

public enum LeaderboardScope { GlobalDay }

public class AGSAchievement
{
	public string id;
	public bool isUnlocked;
}

public class GameCircleManager : MonoBehaviour { }

public static class AGSClient
{
	static bool ready;

	public static event System.Action ServiceReadyEvent;
	public static event System.Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		SdkCall.Log("AGSClient.Init", supportsLeaderboards, supportsAchievements, supportsWhispersync);
		ready = true;
	}

	public static bool IsServiceReady() { SdkCall.Log("AGSClient.IsServiceReady"); return ready; }

	public static void ServiceReady() { if (ServiceReadyEvent != null) ServiceReadyEvent(); }
	public static void ServiceNotReady(string error) { ready = false; if (ServiceNotReadyEvent != null) ServiceNotReadyEvent(error); }
}

public static class AGSLeaderboardsClient
{
	public static event System.Action<string, int, long> RequestLocalPlayerScoreSucceededEvent;
	public static event System.Action<string, string> RequestLocalPlayerScoreFailedEvent;

	public static void ShowLeaderboardsOverlay() { SdkCall.Log("AGSLeaderboardsClient.ShowLeaderboardsOverlay"); }
	public static void SubmitScore(string leaderboardId, long score) { SdkCall.Log("AGSLeaderboardsClient.SubmitScore", leaderboardId, score); }
	public static void RequestLocalPlayerScore(string leaderboardId, LeaderboardScope scope) { SdkCall.Log("AGSLeaderboardsClient.RequestLocalPlayerScore", leaderboardId, scope); }

	public static void RequestLocalPlayerScoreSucceeded(string leaderboardId, int rank, long score) { if (RequestLocalPlayerScoreSucceededEvent != null) RequestLocalPlayerScoreSucceededEvent(leaderboardId, rank, score); }
	public static void RequestLocalPlayerScoreFailed(string leaderboardId, string error) { if (RequestLocalPlayerScoreFailedEvent != null) RequestLocalPlayerScoreFailedEvent(leaderboardId, error); }
}

public static class AGSAchievementsClient
{
	public static event System.Action<List<AGSAchievement>> RequestAchievementsCompletedEvent;

	public static void UpdateAchievementProgress(string achievementId, float progress) { SdkCall.Log("AGSAchievementsClient.UpdateAchievementProgress", achievementId, progress); }
	public static void ShowAchievementsOverlay() { SdkCall.Log("AGSAchievementsClient.ShowAchievementsOverlay"); }
	public static void RequestAchievements() { SdkCall.Log("AGSAchievementsClient.RequestAchievements"); }

	public static void RequestAchievementsCompleted(List<AGSAchievement> achievements) { if (RequestAchievementsCompletedEvent != null) RequestAchievementsCompletedEvent(achievements); }
}
