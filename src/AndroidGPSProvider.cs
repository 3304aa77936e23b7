using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Google Play game services on Android: leaderboards, achievements and the player's world rank.
/// Leaderboard and achievement names are looked up in the local parameters for their ids. The
/// world rank comes back as a message to this object.
/// </summary>
public class AndroidGPSProvider : MonoBehaviour
{
	public event AdAction GetWorldRankFailEvent;
	public event AdActionString GetWorldRankSucesfullEvent;
	public event AdAction FalseBackFromBackgroundEvent;

	readonly HashSet<string> completeAchievements = new HashSet<string>();

	void OnGetWorldRankFail()
	{
		if(GetWorldRankFailEvent != null)
		{
			GetWorldRankFailEvent();
		}
	}

	void OnGetWorldRankSucesfull(string rank)
	{
		if(GetWorldRankSucesfullEvent != null)
		{
			GetWorldRankSucesfullEvent(rank);
		}
	}

	/// <summary>
	/// The services' screens take the player out of the game.
	/// </summary>
	void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	/// <summary>
	/// The services read the game's id from its Android manifest, so ids (one empty key) is unused.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		if(parent != null)
		{
			transform.parent = parent;
		}
		PlayGameServices.init(name);
	}

	public bool IsSignedIn()
	{
		return PlayGameServices.isSignedIn();
	}

	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		string leaderboard;
		if(PluginManager.TryGetLocalParameter(leaderboardId, out leaderboard))
		{
			OnFalseBackFromBackground();
			PlayGameServices.showLeaderboard(leaderboard);
		}
	}

	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		OnFalseBackFromBackground();
		PlayGameServices.showLeaderboards();
	}

	public void ShowAchievements()
	{
		OnFalseBackFromBackground();
		PlayGameServices.showAchievements();
	}

	public bool IsAchievementReached(string achievementId)
	{
		return completeAchievements.Contains(achievementId);
	}

	/// <summary>
	/// The services know only unlocked achievements, so progress under 100 percent is not sent.
	/// </summary>
	public void ReportAchievement(string achievementId, float percent)
	{
		string achievement;
		if(percent < 100.0f || completeAchievements.Contains(achievementId) || !PluginManager.TryGetLocalParameter(achievementId, out achievement))
		{
			return;
		}
		PlayGameServices.unlockAchievement(achievement);
		completeAchievements.Add(achievementId);
	}

	public void ResetAchievements()
	{
		Logger.Log("ResetAchievements NOT IMPLEMENTED ON ANDROID");
	}

	public void ReportScore(int score, string leaderboardId)
	{
		string leaderboard;
		if(PluginManager.TryGetLocalParameter(leaderboardId, out leaderboard))
		{
			PlayGameServices.submitScore(leaderboard, score);
		}
	}

	public void GetWorldRank(string leaderboardId)
	{
		string leaderboard;
		if(PluginManager.TryGetLocalParameter(leaderboardId, out leaderboard))
		{
			PlayGameServices.loadPlayerRank(leaderboard);
		}
		else
		{
			OnGetWorldRankFail();
		}
	}

	public string GetGameCenterPlayerName()
	{
		return PlayGameServices.getLocalPlayerName();
	}

	#region messages from the services
	void playerRankLoaded(string rank)
	{
		OnGetWorldRankSucesfull(rank);
	}

	void playerRankFailed(string error)
	{
		OnGetWorldRankFail();
	}
	#endregion
}
