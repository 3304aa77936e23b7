/// <summary>
/// AdBuddiz on Android: fullscreen ads, cached at init. It takes no keys; its SDK reports the ad's
/// close and failure.
/// </summary>
public class AndroidAdbuddizProvider : AndroidAdsProvider
{
	protected override void Init(string[] ids)
	{
		AdBuddizAndroid.init(name);
		AdBuddizAndroid.cacheAds();
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, AdBuddizAndroid.showAd);
	}
}
