/// <summary>
/// Difficulty levels of the game, of which Normal is the only one.
/// </summary>
public enum GameDifficulty
{
	Normal,
}
