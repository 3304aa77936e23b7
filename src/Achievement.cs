using UnityEngine;

/// <summary>
/// Class representing an achievement in the game.
/// </summary>
public class Achievement
{
	/// <summary>
	/// Prefix joined with the enum name to form the ID, e.g. "achievement_" plus the name.
	/// </summary>
	private readonly string achievementPrefix = "achievement_";
	public AchievementName name;

	/// <summary>
	/// Check this if the achievement was reached in the game.
	/// </summary>
	public bool wasAchieved;

	/// <summary>
	/// This is the value needed to complete this achievement if it is based on programmatically reached challenges.
	/// </summary>
	public object completionConditionParameter;

	/// <summary>
	/// This is the method that will check whether this achievement is reached or not.
	/// </summary>
	private CompletionCheckDelegate completionChecker;

	/// <summary>
	/// Constructor. Basic version of an achievement.
	/// </summary>
	/// <param name="name">Achievement name.</param>
	public Achievement(AchievementName name)
	{
		this.name = name;
	}

	/// <summary>
	/// Constructor for achievement, will decide based on completionParam if it is reached. This one is used for reached count achievements.
	/// </summary>
	/// <param name="name">Achievement name.</param>
	/// <param name="completionParam">Target score or objective count to trigger this achievement.</param>
	/// <param name="completionChecker">Function to check if this achievement condition parameter is reached.</param>
	public Achievement(AchievementName name, object completionParam, CompletionCheckDelegate completionChecker)
	{
		this.name = name;
		completionConditionParameter = completionParam;
		this.completionChecker = completionChecker;
	}

	public string GetAchievementID()
	{
		return achievementPrefix + name;
	}

	/// <summary>
	/// Without a checker this always reports false, so achievements built with the name-only
	/// constructor never complete here; wasAchieved is not read or set.
	/// </summary>
	public bool WasAchievementCompleted(StatisticsManager.Statistics stats)
	{
		// The checker receives this achievement so it can compare the stats against
		// completionConditionParameter.
		if (completionChecker != null)
			return completionChecker(this, stats);

		return false;
	}
}
