using UnityEngine;

/// <summary>
/// An ad network as the plugin managers drive it: fullscreen ads, more games and banners, with the
/// network's reports as events.
/// </summary>
public interface IAdsProvider
{
	event AdAction FalseBackFromBackgroundEvent;
	event AdAction AdFailEvent;
	event AdAction EndOfAdEvent;
	event AdAction EndOfMoreGamesEvent;
	event AdAction BannerHideEvent;
	event AdAction BannerIsNotShownEvent;

	void Initialize(Transform parent, string[] ids);
	void Initialize(string[] ids);
	AdType[] GetAdTypes();
	bool ShowAd();
	bool ShowAd(AdType type);
	bool ShowMoreGames();
	bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize);
	bool ShowBanner(BannerPosition bannerPosition);
	bool HideBanner();

	bool IsAdShowed { get; }
	bool IsBannerShowed { get; }
	bool IsProviderEnable { get; set; }
	bool IsCached { get; }
}
