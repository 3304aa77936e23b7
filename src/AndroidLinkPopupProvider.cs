/// <summary>
/// The link popup on Android: a native popup that links to the store, shown as a fullscreen ad. It
/// takes no keys.
/// </summary>
public class AndroidLinkPopupProvider : AndroidAdsProvider
{
	protected override void Init(string[] ids)
	{
		LinkPopupAndroid.init(name);
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, LinkPopupAndroid.show);
	}
}
