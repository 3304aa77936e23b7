using UnityEngine;

#if UNITY_IPHONE
/// <summary>
/// The part of IOSPlayHavenProvider that makes its SDK's manager and its two content requesters (the
/// fullscreen ad's placement and the more-games placement) and hears the manager's callbacks.
/// PlayHaven shows no banners here, so the banner calls refuse.
/// </summary>
public partial class IOSPlayHavenProvider
{
    void Awake()
    {
        manager = gameObject.AddComponent<PlayHavenManager>();
        manager.contentDismissedEvent += ContentDismissed;
        manager.contentFailedEvent += ContentFailed;
        contentRequester = gameObject.AddComponent<PlayHavenContentRequester>();
        contentRequester.placement = "interstitial";
        moreGamesRequester = gameObject.AddComponent<PlayHavenContentRequester>();
        moreGamesRequester.placement = "more_games";
    }

    void ContentDismissed(string placement)
    {
        isAdShow = false;
        if (placement == moreGamesRequester.placement)
            OnEndOfMoreGames();
        else
            OnEndOfAd();
    }

    void ContentFailed(string placement, string error)
    {
        isAdShow = false;
        OnAdFail();
    }

    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        return false;
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        return false;
    }

    public bool HideBanner()
    {
        return false;
    }

    public bool IsBannerShowed
    {
        get { return false; }
    }
}
#endif
