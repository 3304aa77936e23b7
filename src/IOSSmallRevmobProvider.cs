/*
 * Offers the RevMob popup ad as its own provider by forwarding ShowAd to an IOSRevmobProvider
 * already in the scene. Initialize looks that provider up, except in the editor, where no search
 * is made and ShowAd then returns false. It lists no ad types, and every other show, hide and
 * shown-state member returns false.
 */
#region

using UnityEngine;

#endregion

public class IOSSmallRevmobProvider : MonoBehaviour, IAdsProvider
{
    private IOSRevmobProvider revmobProvider;
    private bool isProviderEnable = true;

    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Revmob Initialization");
        if (parent != null)
        {
            transform.parent = parent;
        }
        if (!Application.isEditor)
        {
            // Takes the first provider that FindObjectsOfType returns, so an active full RevMob
            // provider must already be in the scene when this runs.
            IOSRevmobProvider[] plugins = (IOSRevmobProvider[])FindObjectsOfType(typeof(IOSRevmobProvider));
            if (plugins.Length <= 0)
                Logger.Log("WARNING!!! There is no revmobProvider on scene create one before init FastRevMob");
            else
                revmobProvider = plugins[0];
        }
        Logger.Log("Finish Revmob Initialization");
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
        if (revmobProvider == null)
        {
            Logger.Log("Small RevMob has no RevMob provider to show an ad");
            return false;
        }
        // Always asks for the small type, which the full provider shows as a popup.
        return revmobProvider.ShowAd(AdType.small);
       
    }

    public bool ShowAd(AdType type)
    {
        return false;
    }

    public bool ShowMoreGames()
    {
        return false;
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

    public bool IsAdShowed
    {
        get { return false; }
    }

    public bool IsBannerShowed
    {
        get { return false; }
    }

    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }

    /// <summary>
    /// Starts true and never changes, unlike the full provider's flag, which starts false.
    /// </summary>
    private bool isCached = true;
    public bool IsCached
    {
        get { return isCached; }
    }
}
