/// <summary>
/// The screen edge and side where a banner is placed.
/// </summary>
public enum BannerPosition
{
	bottom_center,
	bottom_left,
	bottom_right,
	up_center,
	up_left,
	up_right,
}
