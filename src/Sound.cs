/// <summary>
/// Identifiers run from 0 for Default to 13 for Lowscore, in declaration order.
/// </summary>
public enum Sound
{
	Default,
	Button,
	Proximity,
	Star1,
	Star2,
	Star3,
	Star4,
	Fail,
	Highscore,
	Unlock,
	EngineStart,
	EngineStop,
	Bong,
	Lowscore,
}
