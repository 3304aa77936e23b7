/// <summary>
/// The time span a shown leaderboard covers: today, a week or all time.
/// </summary>
public enum LeaderboardTimeScope
{
	Today,
	Week,
	AllTime,
}
