/// <summary>
/// The game mode; its name picks the level list that LevelDataManager loads.
/// </summary>
public enum GameMode
{
	Standard,
}
