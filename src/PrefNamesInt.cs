/// <summary>
/// Default is 0 and each later member counts up by one, so declaration order fixes every integer.
/// </summary>
public enum PrefNamesInt
{
	Default,
	GameMode,
	GameDifficulty,
	PenalizeCollisions,
	SteeringLayout,
	
	GearBoxState,
	ManualGearBox,
	
	CameraSetting,
	
	CarType,
	
	CameraType,
	
	WasHelpOpened,
	
	DisableAds,
	
	RunsCount,
	DoneVIP,
	
	AutoLoadCarSettings,
}
