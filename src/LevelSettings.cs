/// <summary>
/// A level's clock settings: its time limit in seconds (zero or less for no limit) and the
/// elapsed times, in ascending order, at which its stars are lost.
/// </summary>
public class LevelSettings
{
	public float timeLimit;
	public float[] timeThresholds;
}
