/// <summary>
/// AdBuddiz on Android: fullscreen ads, cached at init. It takes no keys and reports nothing back.
/// </summary>
public class AndroidAdbuddizProvider : AndroidAdsProvider
{
	protected override void Init(string[] ids)
	{
		AdBuddizAndroid.cacheAds();
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, AdBuddizAndroid.showAd);
	}
}
