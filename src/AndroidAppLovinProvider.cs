/// <summary>
/// AppLovin on Android: banners and fullscreen ads. ids: the SDK key.
/// </summary>
public class AndroidAppLovinProvider : AndroidAdsProvider
{
	protected override void Init(string[] ids)
	{
		AppLovinAndroid.init(ids[0], name);
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, AppLovinAndroid.showInterstitial);
	}

	public override bool ShowBanner(BannerPosition bannerPosition)
	{
		AppLovinAndroid.showBanner(bannerPosition.ToString());
		isBannerShow = true;
		return true;
	}

	public override bool HideBanner()
	{
		AppLovinAndroid.hideBanner();
		return BannerHidden();
	}
}
