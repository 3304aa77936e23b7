/// <summary>
/// MdotM on Android: banners and fullscreen ads. ids: the banner app id, the interstitial app id.
/// </summary>
public class AndroidMdotMProvider : AndroidAdsProvider
{
	string[] appIds;

	protected override void Init(string[] ids)
	{
		appIds = ids;
		MdotMAndroid.init(name);
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, () => MdotMAndroid.showInterstitial(appIds[1]));
	}

	public override bool ShowBanner(BannerPosition bannerPosition)
	{
		MdotMAndroid.showBanner(appIds[0], bannerPosition.ToString());
		isBannerShow = true;
		return true;
	}

	public override bool HideBanner()
	{
		MdotMAndroid.hideBanner();
		return BannerHidden();
	}
}
