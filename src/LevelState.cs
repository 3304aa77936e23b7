/// <summary>
/// Locked is the default, so new score entries start locked.
/// </summary>
public enum LevelState
{
	Locked,
	Unlocked,
}
