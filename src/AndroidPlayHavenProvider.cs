/// <summary>
/// PlayHaven on Android: fullscreen ads from its interstitial placement, no banners. ids (token,
/// secret) are not passed on: the SDK's content requester takes only its placement. The SDK's
/// manager on this object reports the placement's end or failure.
/// </summary>
public class AndroidPlayHavenProvider : AndroidAdsProvider
{
	PlayHavenContentRequester contentRequester;

	protected override void Init(string[] ids)
	{
		PlayHavenManager manager = gameObject.AddComponent<PlayHavenManager>();
		manager.contentDismissedEvent += onAdClosed;
		manager.contentFailedEvent += (placement, error) => onAdFailed(error);
		contentRequester = gameObject.AddComponent<PlayHavenContentRequester>();
		contentRequester.placement = "interstitial";
	}

	public override bool ShowAd(AdType type)
	{
		return ShowFullscreen(type, contentRequester.Request);
	}
}
