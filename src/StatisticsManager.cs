/// <summary>
/// Holds the player's statistics that achievements are checked against.
/// </summary>
public class StatisticsManager
{
	public class Statistics
	{
	}
}
