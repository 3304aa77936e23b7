/// <summary>
/// Everbadge on Android: its offers page, shown as a fullscreen ad. ids: the Everbadge id.
/// </summary>
public class AndroidEverbadgeProvider : AndroidAdsProvider
{
	protected override void Init(string[] ids)
	{
		EverbadgeAndroid.init(ids[0], name);
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, EverbadgeAndroid.showOffers);
	}
}
