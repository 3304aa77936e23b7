/// <summary>
/// ChartBoost on Android: fullscreen ads and the more-games page, no banners. ids: app id, app
/// signature.
/// </summary>
public class AndroidChartBoostProvider : AndroidAdsProvider
{
	protected override void Init(string[] ids)
	{
		ChartboostAndroid.init(ids[0], ids[1], name);
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, ChartboostAndroid.showInterstitial);
	}

	public override bool ShowMoreGames()
	{
		ChartboostAndroid.showMoreApps();
		return true;
	}
}
