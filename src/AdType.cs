/// <summary>
/// Kinds of ad; the Android providers' ShowAd returns false for any kind but fullscreen.
/// </summary>
public enum AdType
{
	fullscreen,
	small,
}
