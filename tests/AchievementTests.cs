/*
 * Checks that an achievement's ID comes from its name and that completion is whatever its checker
 * answers, given the achievement and the statistics.
 */
using Xunit;

public class AchievementTests
{
	public AchievementTests() { Scene.New(); }

	[Fact]
	public void IdAndCompletionThroughItsChecker()
	{
		var stats = new StatisticsManager.Statistics();
		var achievement = new Achievement(AchievementName.LevelsCompleted, 3, (a, s) => s == stats && (int)a.completionConditionParameter == 3);
		Assert.Equal("achievement_LevelsCompleted", achievement.GetAchievementID());
		Assert.True(achievement.WasAchievementCompleted(stats));
		// Built without a checker, the same achievement reads as not completed.
		Assert.False(new Achievement(AchievementName.LevelsCompleted).WasAchievementCompleted(stats));
	}
}
