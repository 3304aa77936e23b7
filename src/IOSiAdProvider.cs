/*
 * Keeps the shown state of iAd banners and fullscreen ads, and raises the shared ad events when
 * the native plugin reports a failure or a click. Show calls only set isBannerShow or isAdShow,
 * which the IsBannerShowed and IsAdShowed properties read. HideBanner also raises BannerHideEvent,
 * and failure messages clear the flags again.
 */
#region

using UnityEngine;

#endregion

/// <summary>
/// iAd adapter that only tracks shown state. ShowBannerFail, FailToLoadInterestitial,
/// SuccessfullLoadInterestitial and BannerClicked are messages from the native plugin.
/// </summary>
public class IOSiAdProvider : MonoBehaviour, IAdsProvider
{
    private bool isBannerShow;
    private bool isAdShow;
    private bool isProviderEnable = true;

    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
    public event AdAction ShowAdEvent;
    public event AdAction ShowMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    private void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }
    private void OnAdFail()
    {
        if (AdFailEvent != null)
            AdFailEvent();
    }

    private void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)

            EndOfMoreGamesEvent();
    }

    private void OnShowAd()
    {
        if (ShowAdEvent != null)
            ShowAdEvent();
    }

    private void OnShowMoreGames()
    {
        if (ShowMoreGamesEvent != null)
            ShowMoreGamesEvent();
    }

    private void OnBannerHide()
    {
        if (BannerHideEvent != null)
            BannerHideEvent();
    }

    private void OnBannerNotShown()
    {
        if (BannerIsNotShownEvent != null)
            BannerIsNotShownEvent();
    }

    /// <summary>
    /// A failed banner clears the shown flag before listeners hear of it, so they read
    /// IsBannerShowed as false.
    /// </summary>
    void ShowBannerFail(string text)
    {
        isBannerShow = false;
        OnBannerNotShown();     
    }

    void FailToLoadInterestitial(string param)
    {
        Logger.Log("FailToLoadInterestitial with parametr=" + param);
        isAdShow = false;
        OnAdFail();
    }

    void SuccessfullLoadInterestitial()
    {
        
    }

    /// <summary>
    /// A click raises the back-from-background event first and only then marks the banner as no
    /// longer shown.
    /// </summary>
    void BannerClicked()
    {
        Logger.Log("BannerClicked iAd");
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
        isBannerShow = false;
    }

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start iAd Initialization");
        if (parent != null)
        {
            transform.parent = parent;
        }
        Logger.Log("Finish iAd Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public AdType[] GetAdTypes()
    {
        return new AdType[] { AdType.fullscreen };
    }

    public bool ShowAd()
    {
        return ShowAd(AdType.fullscreen);
    }

    public bool ShowAd(AdType type)
    {
       
        // Only fullscreen is accepted. The flag is set at once, with no native call here, and
        // FailToLoadInterestitial clears it later if loading fails.
        if (type == AdType.fullscreen)
        {
            isAdShow = true;
            return true;
        }
        return false;

    }

    public bool ShowMoreGames()
    {
        return false;
    }

    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        // Refuses when the caller insists on its suggested size. Otherwise the size is dropped and
        // the position-only overload runs.
        if (showOnlyInSuggestedSize)
            return false;
        return ShowBanner(bannerPosition);
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        isBannerShow = true;
        return true;
    }

    public bool HideBanner()
    {
        // The event fires before the flag clears, so a handler that reads IsBannerShowed still
        // sees true.
        OnBannerHide();
         isBannerShow = false;
        return true;
    }

    public bool IsAdShowed
    {
        get { return isAdShow; }
    }

    public bool IsBannerShowed
    {
        get { return isBannerShow; }
    }

    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }
    private bool isCached = false;
    public bool IsCached
    {
        get { return isCached; }
    }
}
