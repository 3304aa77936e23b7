/*
 * Drives the RevMob SDK on iOS for fullscreen, popup and banner ads, and turns its listener
 * callbacks into the shared ad events. Initialize must run first: it starts the SDK and reads the
 * screen size into deviceType, which the banner code later uses to pick a point resolution and a
 * banner size. The callbacks and the Show and Hide calls share three flags. isAdShow tracks the
 * fullscreen or popup ad, isBannerShow tracks whether the game wants a banner, and isBannerRecived
 * tracks whether the SDK actually displayed one.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class IOSRevmobProvider : MonoBehaviour, IAdsProvider, ICustomAdsProvider, IRevMobListener
{
    private RevMobBanner banner;
    private bool isAdShow;
    private bool isBannerShow;
    private bool isBannerRecived;
    private IOSDeviceType deviceType;
    private bool isProviderEnable = true;
    private RevMob revmob;

    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;
    public event AdAction CompletePrepareCustomAdEvent;
    public event AdAction FailPrepareCustomAdEvent;
    public event AdAction CompleteShowCustomAdEvent;
    public event AdAction FailShowCustomAdEvent;

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
    }

    private void OnAdFail()
    {
        if (AdFailEvent != null)
            AdFailEvent();
    }

    private void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }

    private void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)

            EndOfMoreGamesEvent();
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

    public RevMob GetRevMobInstance()
    {
        return revmob;
    }

    public void AdDidReceive(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : AdDidReceive : " + revMobAdType);
    }

    /// <summary>
    /// The SDK reports the ad kind as a string. Only the exact value "Banner" counts as a banner
    /// failure; every other kind counts as a fullscreen or popup failure.
    /// </summary>
    public void AdDidFail(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : AdDidFail : " + revMobAdType);
        if (revMobAdType == "Banner")
        {
            OnBannerNotShown();
            isBannerRecived = false;
        }
        else
        {
            OnAdFail();
            isAdShow = false;
        }
    }

    public void AdDisplayed(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : AdDisplayed : " + revMobAdType);
        if (revMobAdType == "Banner")
        {
            isBannerRecived = true;
            // The SDK may display a banner after the game has already asked to hide it. Marking it
            // received first lets HideBanner's guard pass, so the late banner is hidden and
            // released at once.
            if (!isBannerShow)
            {
                HideBanner();
            }
        }
    }

    public void UserClickedInTheAd(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : UserClickedInTheAd : " + revMobAdType);
        if (revMobAdType == "Banner")
        {
            isBannerRecived = false;
        }
        else
        {
            OnEndOfAd();
            isAdShow = false;
        }
        // Raised for every clicked ad kind, banner included, after the kind-specific handling.
        OnFalseBackFromBackground();
    }

    public void UserClosedTheAd(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : UserClosedTheAd : " + revMobAdType);
        if (revMobAdType == "Banner")
        {
            isBannerRecived = false;
        }
        else
        {
            OnEndOfAd();
            isAdShow = false;
        }
    }

   
    public void InstallDidReceive(string message)
    {
        Debug.Log("REVMOB LISTENER : InstallDidReceive : " + message);
    }

    public void InstallDidFail(string message)
    {
        Debug.Log("REVMOB LISTENER : InstallDidFail : " + message);
    }

    private RevMobBanner CreateBanner(BannerPosition position)
    {
      
        // Both iPad types get a 728x90 banner and all other types get 320x50, in the same point
        // units as GetXCODEResolution.
        if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3)
        {
            return CreateBanner(position, new Vector2(728, 90));
        }
            
        return CreateBanner(position, new Vector2(320, 50));
    }

    private RevMobBanner CreateBanner(BannerPosition position, Vector2 size)
    {
        Vector2 xCodeResolution = GetXCODEResolution();
        ScreenOrientation[] orientations = GetScreenOrientations();
        float bannerX;
        float bannerY;
     
        // Bottom positions place the banner's top edge one banner height above the screen's
        // bottom; top positions use 0.1. Example: iPhone 5 in portrait is 320x568, so a 320x50
        // bottom banner gets bannerY 518.
        if (position == BannerPosition.bottom_center || position == BannerPosition.bottom_left ||position == BannerPosition.bottom_right)
        {
            bannerY = xCodeResolution.y - size.y;
        }
        else
        {
            bannerY = 0.1f;
        }

        
        // Left positions use 0.1, centre positions split the spare width, and right positions (and
        // any other value) take all of it; a computed 0 becomes 0.1. Example: a 320-wide screen
        // and banner give (320-320)/2 = 0, so bannerX is 0.1. A landscape iPad, 1024 wide, with a
        // 728 banner at bottom_right gives 296.
        if (position == BannerPosition.bottom_left || position == BannerPosition.up_left)
        {
            bannerX = 0.1f;
        }
        else if(position == BannerPosition.bottom_center || position == BannerPosition.up_center)
        {
            bannerX = (xCodeResolution.x - size.x) /2f;
            if (bannerX == 0)
            {
                bannerX = 0.1f;
            }
        }
        else
        {
            bannerX = xCodeResolution.x - size.x;
            if (bannerX == 0)
            {
                bannerX = 0.1f;
            }
        }
        Logger.Log("CREATE BANNER IN bannerX=" + bannerX + " bannerY=" + bannerY + " size=" + size);
        return revmob.CreateBanner(orientations, bannerX, bannerY, size.x, size.y);
    }

    private ScreenOrientation[] GetScreenOrientations()
    {
        // Only the exact string "true" selects the landscape set; any other value, null included,
        // gives the portrait pair.
        if (PluginManager.GetLocalParameter("isLandscape") == "true")
        {
            return new ScreenOrientation[]
            {
                ScreenOrientation.LandscapeLeft,
                ScreenOrientation.Landscape,
                ScreenOrientation.LandscapeRight
            };
        }
        return new ScreenOrientation[]
            {
                ScreenOrientation.Portrait,
                ScreenOrientation.PortraitUpsideDown
            };
     
    }

    /// <summary>
    /// Returns the screen size in points for deviceType, with width and height swapped for
    /// landscape: 320x568 for iphone5, 768x1024 for either iPad, and 320x480 for every other type,
    /// including iphone3 and iphone4.
    /// </summary>
    private Vector2 GetXCODEResolution()
    {
        float height = 0;
        float width = 0;
        
        if (deviceType == IOSDeviceType.iphone5)
        {
            if (PluginManager.GetLocalParameter("isLandscape") == "true")
            {
                width = 568;
                height = 320;
            }
            else
            {
                width = 320;
                height = 568;
            }
        }
        else if (deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3)
        {
            if (PluginManager.GetLocalParameter("isLandscape") == "true")
            {
                width = 1024;
                height = 768;
            }
            else
            {
                width = 768;
                height = 1024;
            }
        }        
        else
        {
            if (PluginManager.GetLocalParameter("isLandscape") == "true")
            {
                width = 480;
                height = 320;
            }
            else
            {
                width = 320;
                height = 480;
            }
        }
        return new Vector2(width, height);

    }

    /// <summary>
    /// Matches either screen dimension against known pixel sizes, and the first match wins: 480
    /// iphone3, 960 iphone4, 1024 ipad, 2048 ipad3, 1136 iphone5. A 640x1136 screen fails the first
    /// four checks and lands on iphone5. A size that matches none leaves deviceType unchanged,
    /// which is the enum's default value if it was never set.
    /// </summary>
    private void DiscoverDeviceType()
    {
        int width = Screen.width;
        int height = Screen.height;

        if (width == 480 || height == 480)
        {
            deviceType = IOSDeviceType.iphone3;
            return;
        }

        if (width == 960 || height == 960)
        {
            deviceType = IOSDeviceType.iphone4;
            return;
        }

        if (width == 1024 || height == 1024)
        {
            deviceType = IOSDeviceType.ipad;
            return;
        }
        if (width == 2048 || height == 2048)
        {
            deviceType = IOSDeviceType.ipad3;
            return;
        }

        if(width == 1136 || height == 1136)
        {
            deviceType = IOSDeviceType.iphone5;
        }
    }

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Revmob Initialization");
        if (parent != null)
        {
            transform.parent = parent;
        }
        // Only ids[0] is read, so ids needs at least one element or this throws before the SDK
        // starts.
        Dictionary<string, string> dictIdIos = new Dictionary<string, string>()
        {
            {"IOS",ids[0]}
        };

       revmob = RevMob.Start(dictIdIos, transform.name);
       
#pragma warning disable 0618
       // Warning 0618 flags use of an obsolete member; it is silenced only around the timeout
       // call.
       revmob.SetTimeoutInSeconds(10);
#pragma warning restore 0618
        // Must run before any banner is created, because CreateBanner and ShowBanner read
        // deviceType.
        DiscoverDeviceType();
        Logger.Log("Finish Revmob Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public AdType[] GetAdTypes()
    {
        return new AdType[] { AdType.fullscreen, AdType.small };
    }

    public bool ShowAd()
    {
        // Returns true whatever the typed overload returns.
        isAdShow = true;
        ShowAd(AdType.fullscreen);
        return true;
    }

    /// <summary>
    /// Fullscreen maps to the SDK's fullscreen ad and small maps to its popup; any other type shows
    /// nothing and returns false.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen)
        {
           revmob.ShowFullscreen();
           isAdShow = true;           
           return true;
        }
        if (type == AdType.small)
        {
            revmob.ShowPopup();
            isAdShow = true;  
            return true;
        }
        return false;
    }

    public bool ShowMoreGames()
    {
        // Opens the SDK's ad link, then raises the back-from-background and end-of-more-games
        // events straight away, without waiting for a callback.
        revmob.OpenAdLink();
        OnFalseBackFromBackground();
        OnEndOfMoreGames();
        return true;
    }

    /// <summary>
    /// iPad and iPhone 3 use suggestedSize as given, and other devices halve it (640x100 becomes
    /// 320x50).
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        if (deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.iphone3)
        {
            banner = CreateBanner(bannerPosition, suggestedSize);
        }
        else
        {
            banner = CreateBanner(bannerPosition, suggestedSize /2); 
        }

       
        // The banner field is replaced on each call. isBannerShow records the request, while
        // isBannerRecived waits for AdDisplayed.
        banner.Show();
        isBannerShow = true;
        return true;
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        banner = CreateBanner(bannerPosition);
        banner.Show();
        isBannerShow = true;
        return true;
    }

    public bool HideBanner()
    {
        // Only a banner that the SDK reported as displayed is hidden and released. Either way the
        // wanted flag is cleared and BannerHideEvent fires, so a banner still loading is hidden by
        // AdDisplayed when it arrives.
        if (banner != null && isBannerRecived)
        {
            banner.Hide();
            banner.Release();
            isBannerRecived = false;
        }
        isBannerShow = false;
        OnBannerHide();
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
    /// <summary>
    /// Reports success at once, synchronously, without asking the SDK for anything. Custom ads are
    /// served by opening the ad link in ShowCustomAd.
    /// </summary>
    public bool PrepareCustomAd()
    {
        if (CompletePrepareCustomAdEvent != null)
            CompletePrepareCustomAdEvent();
        return true;
    }

    public bool HavePreparedCustomAd()
    {
        return true;
    }

    public bool ShowCustomAd()
    {
        // The completion event fires before the ad link is opened.
        if (CompleteShowCustomAdEvent != null)
            CompleteShowCustomAdEvent();

        revmob.OpenAdLink();
        OnFalseBackFromBackground();
        return true;
    }
}
