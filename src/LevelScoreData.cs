using System;

/// <summary>
/// A level's state and stars, as stored in the score files.
/// </summary>
[Serializable]
public class LevelScoreData
{
	public string levelName;
	public LevelState levelState;
	public int starTime;
	public int starPrecision;
	public int starCollision;
}
