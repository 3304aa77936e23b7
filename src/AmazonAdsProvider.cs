/*
 * Adapts the static banner wrapper to the IAdsProvider interface and supports banners only:
 * interstitial and more-games requests return false, and GetAdTypes is empty. Initialize creates a
 * manager GameObject, subscribes to its failure event and initializes the plugin with the first
 * id. It switches on testing mode when Logger.DEBUG is set. ShowBanner maps the six BannerPosition
 * values onto top or bottom. isBannerShow tracks visibility: it is set on request and cleared by
 * HideBanner or by a reported failure.
 */
using UnityEngine;

public class AmazonAdsProvider : MonoBehaviour, IAdsProvider
{
    #region IAdsProvederFields
    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
    public event AdAction ShowAdEvent;
    public event AdAction ShowMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    /// <summary>
    /// Set as soon as a banner is requested, not when the plugin confirms it; the failure callback
    /// clears it again.
    /// </summary>
    private bool isBannerShow = false;
    private bool isCached = false;

    

    private bool isProviderEnable = true;

    #endregion

    #region InsideEvents

    void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
        {
            EndOfAdEvent();
        }
    }

    void OnAdFail()
    {
        if (AdFailEvent != null)
        {
            AdFailEvent();
        }
    }

    void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)
        {
            EndOfMoreGamesEvent();
        }
    }

    void OnShowAd()
    {
        if (ShowAdEvent != null)
        {
            ShowAdEvent();
        }
    }

    void OnShowMoreGames()
    {
        if (ShowMoreGamesEvent != null)
        {
            ShowMoreGamesEvent();
        }
    }

    void OnBannerHide()
    {
        if (BannerHideEvent != null)
        {
            BannerHideEvent();
        }
    }

    void OnBannerNotShown()
    {
        if (BannerIsNotShownEvent != null)
        {
            BannerIsNotShownEvent();
        }
    }
    #endregion

    #region InsideMethods
    /// <summary>
    /// Reached through the manager's ad-failed event; the text argument is not used.
    /// </summary>
    void ShowBannerFail(string text)
    {
        isBannerShow = false;
        OnBannerNotShown();
    }
    #endregion

    #region IAdsProviderMethods
    /// <summary>
    /// ids must hold at least one element, because ids[0] is the app key handed to init.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Amazon Initialization");

        if (parent != null)
        {
            this.transform.parent = parent;
        }
        GameObject manager = new GameObject("AmazonAdsManager", typeof(AmazonAdsManager));
        if (parent != null)
        {
            manager.transform.parent = parent;
        }

        // The handler is an anonymous delegate on a static event, so each call to Initialize
        // subscribes another copy.
        AmazonAdsManager.onAdFailedEvent += delegate { ShowBannerFail(string.Empty); };
        AmazonAds.init(ids[0], true, true);

        if (Logger.DEBUG)
        {
            AmazonAds.setTestingMode(true);
            Logger.Log("TEST DEVICE ON");
        }

        Logger.Log("Finish Amazon Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public AdType[] GetAdTypes()
    {
        return new AdType[0];
    }

    public bool ShowAd()
    {
        return false;
    }

    public bool ShowAd(AdType type)
    {
        return false;
    }

    public bool ShowMoreGames()
    {
        return false;
    }

    /// <summary>
    /// When the caller insists on its suggested size the request is refused, because the size here
    /// is chosen internally. Otherwise suggestedSize plays no part.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        if (showOnlyInSuggestedSize)
        {
            return false;
        }

        return ShowBanner(bannerPosition);
    }

    /// <summary>
    /// Left, center and right collapse onto the same edge because the wrapper knows only TOP and
    /// BOTTOM; for example, up_right becomes TOP. A value outside the six listed creates no banner
    /// but still returns true and marks the banner shown.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition)
    {
        isBannerShow = true;
        AmazonAds.AmazonBannerSize size;

        if (PluginManager.GetLocalParameter("isLandscape") == "YES")
        {
            //Landscape
           size = AmazonAds.AmazonBannerSize.SIZE_320x50;
        }
        else
        {
            //Portrait
            size = AmazonAds.AmazonBannerSize.SIZE_320x50;
        }

        
        if (bannerPosition == BannerPosition.bottom_center)
        {
            AmazonAds.createBanner(AmazonAds.AmazonBannerPos.BOTTOM, size);
        }
        else if (bannerPosition == BannerPosition.bottom_left)
        {
            AmazonAds.createBanner(AmazonAds.AmazonBannerPos.BOTTOM, size);
        }
        else if (bannerPosition == BannerPosition.bottom_right)
        {
            AmazonAds.createBanner(AmazonAds.AmazonBannerPos.BOTTOM, size);
        }
        else if (bannerPosition == BannerPosition.up_center)
        {
            AmazonAds.createBanner(AmazonAds.AmazonBannerPos.TOP, size);
        }
        else if (bannerPosition == BannerPosition.up_left)
        {
            AmazonAds.createBanner(AmazonAds.AmazonBannerPos.TOP, size);
        }
        else if (bannerPosition == BannerPosition.up_right)
        {
            AmazonAds.createBanner(AmazonAds.AmazonBannerPos.TOP, size);
        }

        return true;
    }


    /// <summary>
    /// The banner is destroyed rather than hidden, so a later ShowBanner creates a new one.
    /// Listeners receive BannerHideEvent before the flag clears.
    /// </summary>
    public bool HideBanner()
    {
        AmazonAds.destroyBanner();
        OnBannerHide();
        isBannerShow = false;
        return true;
    }

    public bool IsAdShowed
    {
        get
        {
            return false;
        }
    }

    public bool IsBannerShowed
    {
        get
        {
            return isBannerShow;
        }
    }

    public bool IsProviderEnable
    {
        get
        {
            return isProviderEnable;
        }
        set
        {
            isProviderEnable = value;
        }
    }

    public bool IsCached
    {
        get
        {
            return isCached;
        }
    }
    #endregion
}
