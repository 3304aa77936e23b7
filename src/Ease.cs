/// <summary>
/// How a tween's progress runs over its time.
/// </summary>
public enum Ease
{
	Linear,
	EaseIn,
	EaseOut,
	EaseInOut
}
