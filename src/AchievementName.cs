/// <summary>
/// Names the achievements the game reports; LevelsCompleted is its only member.
/// </summary>
public enum AchievementName
{
	LevelsCompleted,
}
