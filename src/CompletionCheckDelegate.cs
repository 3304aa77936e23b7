/// <summary>
/// Tells whether the achievement is reached with these statistics.
/// </summary>
public delegate bool CompletionCheckDelegate(Achievement achievement, StatisticsManager.Statistics stats);
