/// <summary>
/// Enum with a single member, whose value is explicitly set to 0.
/// </summary>
public enum XMLFile
{
	iospluginmanager = 0,
}
