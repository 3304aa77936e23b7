/// <summary>
/// MoPub on Android: banners and fullscreen ads. ids: the banner ad unit, the interstitial ad unit
/// (the big or small ones by screen size, as the manager read them).
/// </summary>
public class AndroidMopubProvider : AndroidAdsProvider
{
	string[] adUnits;

	protected override void Init(string[] ids)
	{
		adUnits = ids;
		MoPubAndroid.init(name);
		MoPubAndroid.requestInterstitial(adUnits[1]);
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, MoPubAndroid.showInterstitial);
	}

	/// <summary>
	/// The next interstitial is requested as soon as one closes, so that it is ready when asked.
	/// </summary>
	protected override void onAdClosed(string info)
	{
		MoPubAndroid.requestInterstitial(adUnits[1]);
		base.onAdClosed(info);
	}

	public override bool ShowBanner(BannerPosition bannerPosition)
	{
		MoPubAndroid.createBanner(adUnits[0], bannerPosition.ToString());
		isBannerShow = true;
		return true;
	}

	public override bool HideBanner()
	{
		MoPubAndroid.destroyBanner();
		return BannerHidden();
	}
}
