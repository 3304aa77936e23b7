/// <summary>
/// Members are numbered implicitly from zero, so inserting or reordering them shifts every later
/// value.
/// </summary>
public enum PrefNames
{
	Default,
	
	CameraPosition,
	GridSize,
	
	SteeringSensitivity,
	
	LevelName,
	
	Sound,
	Music,

	CameraYaw,
	CameraPitch,
	CameraHeight,
	CameraDistance,
	
	PreviousLoadedLevel,
	
	LastCarSettingsName,
	
	AllLevelUnlockedThisVersion,
}
