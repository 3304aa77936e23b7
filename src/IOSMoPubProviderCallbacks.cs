using UnityEngine;

#if UNITY_IPHONE
/// <summary>
/// The part of IOSMoPubProvider that hears its SDK's callbacks: a banner that fails to load, and an
/// interstitial that has loaded (it is shown then), fails to load or is dismissed. MoPub has no
/// more-games page, so that call refuses.
/// </summary>
public partial class IOSMoPubProvider
{
    void Awake()
    {
        MoPubManager.adViewDidFailToLoadAdEvent += ShowBannerFail;
        MoPubManager.interstitialDidLoadAdEvent += InterstitialLoaded;
        MoPubManager.interstitialDidFailToLoadAdEvent += InterstitialFailed;
        MoPubManager.interstitialDidDismissEvent += InterstitialDismissed;
    }

    public bool ShowMoreGames()
    {
        return false;
    }

    void InterstitialLoaded(string adUnitId)
    {
        if (isAdShow)
            MoPubBinding.showInterstitialAd(adUnitId);
    }

    void InterstitialFailed(string adUnitId)
    {
        isAdShow = false;
        OnAdFail();
    }

    void InterstitialDismissed(string adUnitId)
    {
        isAdShow = false;
        OnEndOfAd();
    }
}
#endif
