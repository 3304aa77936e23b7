/// <summary>
/// The icon shown left of a message; each value but None indexes MessageLabel.icons.
/// </summary>
public enum MessageIcon
{
	None = -1,
	Warning
}
