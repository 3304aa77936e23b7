/*
 * Adapts the RevMob plugin to the IAdsProvider interface on Android. Initialize starts a RevMob
 * session and stores it in revmob; ShowAd and ShowMoreGames dereference that instance, so
 * Initialize must run first. The plugin's listener callbacks (AdDidFail, UserClickedInTheAd,
 * UserClosedTheAd) clear isAdShow and raise the public events through null-checked proxy methods.
 * Banner and small-ad requests only log and return false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidRevmobProvider : MonoBehaviour,IAdsProvider,IRevMobListener
{
	#region private fields
	/// <summary>
	/// Set by ShowAd and cleared when a non-banner ad fails, is clicked or is closed; read through
	/// IsAdShowed.
	/// </summary>
	bool isAdShow;
	bool isBannerShow;
	/// <summary>
	/// Set by DiscoverDeviceType; if no screen size matches, it keeps the enum default, iphone5.
	/// </summary>
	IOSDeviceType deviceType;
	RevMob revmob;
	bool isCached = false;
	bool isProviderEnable = true;
	#endregion
	
	#region public events
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	#endregion
	
	#region native events proxies
	/// <summary>
	/// Each On* proxy raises its event only when it has subscribers, so an event with no handlers
	/// never throws a null reference.
	/// </summary>
	void OnFalseBackFromBackground()
	{
        if (FalseBackFromBackgroundEvent != null)
        {
        	FalseBackFromBackgroundEvent();
        }
	}
	
	void OnAdFail()
	{
        if (AdFailEvent != null)
        {
			AdFailEvent();
        }
	}
	
	void OnEndOfAd()
	{
        if (EndOfAdEvent != null)
		{
			EndOfAdEvent();
        }
	}
	
	void OnEndOfMoreGames()
	{
		if(EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}
	
	void OnBannerHide()
	{
		if(BannerHideEvent != null)
		{
			BannerHideEvent();
		}
	}
	
	void OnBannerNotShown()
	{
		if(BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}
	#endregion
	
	#region safe methods sinchronize with native events
	public RevMob GetRevMobInstance()
	{
		return this.revmob;
	}

	#endregion
	
	#region delegate methods of RevmobPlugin
	public void AdDidReceive (string revMobAdType)
	{
		Debug.Log("REVMOB LISTENER : AdDidReceive : "+revMobAdType);
	}
	
	/// <summary>
	/// A failed banner only raises BannerIsNotShownEvent; any other ad type raises AdFailEvent and
	/// clears isAdShow, so IsAdShowed then reports false.
	/// </summary>
	public void AdDidFail(string revMobAdType)
	{
		Debug.Log("REVMOB LISTENER : AdDidFail : "+revMobAdType);
		
		if (revMobAdType == "Banner")
		{
			OnBannerNotShown();
		}
		else
		{
			OnAdFail();
			this.isAdShow = false;
		}
	}
	
	public void AdDisplayed(string revMobAdType)
	{
		Debug.Log("REVMOB LISTENER : AdDisplayed : "+revMobAdType);
	}
	
	/// <summary>
	/// A click on a non-banner ad ends that ad like a close does. For every type, banners included,
	/// FalseBackFromBackgroundEvent is raised afterwards.
	/// </summary>
	public void UserClickedInTheAd(string revMobAdType)
	{
        Debug.Log("REVMOB LISTENER : UserClickedInTheAd : "+revMobAdType);
		
		if (revMobAdType == "Banner")
		{
		}
		else
		{
			OnEndOfAd();
			this.isAdShow = false;
		}
		OnFalseBackFromBackground();
	}
	
	/// <summary>
	/// Closing a non-banner ad ends it the same way a click does, but without raising the
	/// background event.
	/// </summary>
	public void UserClosedTheAd (string revMobAdType)
	{
		Debug.Log("REVMOB LISTENER : UserClosedTheAd : "+revMobAdType);
		
		if (revMobAdType == "Banner")
		{
		}
		else
		{
			OnEndOfAd();
			this.isAdShow = false;
		}
	}
	
	public void InstallDidReceive (string message)
	{
		Debug.Log("REVMOB LISTENER : InstallDidReceive : "+message);
	}
	
	public void InstallDidFail (string message)
	{
		Debug.Log("REVMOB LISTENER : InstallDidFail : "+message);
	}
	#endregion
	
	#region methods creates banner
	/// <summary>
	/// Both overloads only log and report failure.
	/// </summary>
	bool CreateBanner(BannerPosition position)
	{
		Logger.Log("Not implemented on Android");
		return false;
	}
	
	bool CreateBanner(BannerPosition position,Vector2 size)
	{
		Logger.Log("Not implemented on Android");
		return false;
	}
	#endregion
	
	#region methods for get current device resolution etc...
	// because iOS have some issues with orientation of resolution,
	// we need to keep this methods
	ScreenOrientation[] GetScreenOrientations()
	{
		// Landscape is chosen only when the isLandscape parameter is exactly the string "true";
		// any other value yields the portrait pair.
		if(PluginManager.GetLocalParameter("isLandscape") == "true")
		{
			return new ScreenOrientation[]{ScreenOrientation.LandscapeLeft,ScreenOrientation.LandscapeLeft,ScreenOrientation.LandscapeRight};
		}
	    return new ScreenOrientation[]{ScreenOrientation.Portrait,ScreenOrientation.PortraitUpsideDown};
	}
	
	/// <summary>
	/// Maps deviceType and isLandscape to a size in points rather than Screen pixels. For example,
	/// ipad in portrait gives 768x1024. iphone3 and iphone4 fall through to 320x480, or 480x320 in
	/// landscape.
	/// </summary>
	Vector2 GetXCODEResolution()
	{
		float width = 0,height = 0;
		
		if(deviceType == IOSDeviceType.iphone5)
		{
			if(PluginManager.GetLocalParameter("isLandscape") == "true")
			{
				width = 568; height = 320;
			}
			else
			{
				width = 320; height = 568;
			}
		}
		else if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3)
		{
			if (PluginManager.GetLocalParameter("isLandscape") == "true")
			{
				width = 1024; height = 768;
			}
			else
			{
				width = 768; height = 1024;
			}
		}
		else
		{
			if(PluginManager.GetLocalParameter("isLandscape") == "true")
			{
				width = 480; height = 320;
			}
			else
			{
				width = 320; height = 480;
			}
		}
		
		return new Vector2(width,height);
	}
	
	/// <summary>
	/// Tests either screen dimension against known pixel sizes in order, so orientation does not
	/// matter. For example, 640x1136 misses 480, 960, 1024 and 2048 and lands on iphone5.
	/// </summary>
	void DiscoverDeviceType()
	{
		int x = Screen.width, y = Screen.height;
		
		if(x == 480 || y == 480)
		{
			deviceType = IOSDeviceType.iphone3;
		}
		else if (x == 960 || y == 960)
		{
			deviceType = IOSDeviceType.iphone4;
		}
		else if(x == 1024 || y == 1024)
		{
			deviceType = IOSDeviceType.ipad;
		}
		else if(x == 2048 || y == 2048)
		{
			deviceType = IOSDeviceType.ipad3;
		}
		else if(x == 1136 || y == 1136)
		{
			deviceType = IOSDeviceType.iphone5;
		}
	}
	#endregion
	
	#region realization of IAdsProvider interface methods
	/// <summary>
	/// ids[0] must hold the Android app id, so an empty array throws. Test ads are requested only
	/// when Logger.DEBUG is set, and requests time out after 10 seconds.
	/// </summary>
	public void Initialize (Transform parent, string[] ids)
	{
		Logger.Log ("Start Revmob Initialization");
		
		if (parent != null) 
		{
			// A null parent, which the one-argument overload passes, leaves the object where it
			// is.
			this.transform.parent = parent;
		}

        Dictionary<string,string> appIds = new Dictionary<string,string>()
        {
            {"Android",ids[0]},
        };

		// Initialize RevmobPlugin !!
		revmob = RevMob.Start(appIds, name);

        if (Logger.DEBUG)
        {   
            revmob.SetTestingMode(RevMob.Test.WITH_ADS);
        }
        else
        {
            revmob.SetTestingMode(RevMob.Test.DISABLED);
        }
        revmob.SetTimeoutInSeconds(10);

		DiscoverDeviceType();

		Logger.Log ("Finish Revmob Initialization");
	}
	
	public void Initialize(string[] ids)
	{
		Initialize(null,ids);
	}
	
	public AdType[] GetAdTypes()
	{
		return new AdType[]{AdType.fullscreen,AdType.small};
	}
	
	/// <summary>
	/// Sets isAdShow before delegating to the fullscreen path and returns true without checking
	/// that path's result.
	/// </summary>
	public bool ShowAd()
	{
		isAdShow = true;
        Debug.Log("ShowAd REVMOB android"); 
		ShowAd(AdType.fullscreen);
		return true;
	}
	
	/// <summary>
	/// Only fullscreen reaches the plugin. Small logs and returns false, and any other type returns
	/// false silently.
	/// </summary>
	public bool ShowAd(AdType type)
	{
		if(type == AdType.fullscreen)
		{
            revmob.ShowFullscreen();
			isAdShow = true;
			return true;
		}
		else if(type == AdType.small)
		{

			Logger.Log("Not implemented on Android");
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Raises the background event and then EndOfMoreGamesEvent right after asking the plugin to
	/// open its link, without waiting for any plugin callback.
	/// </summary>
	public bool ShowMoreGames()
	{	
		// show more games
        revmob.OpenAdLink();
		OnFalseBackFromBackground();
		OnEndOfMoreGames();

		return true;
	}
	
	public bool ShowBanner(BannerPosition bannerPosition,Vector2 suggestedSize,bool showOnlyInSuggestedSize)
	{
		Logger.Log("Not implemented on Android");
		
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{

		Logger.Log("Not implemented on Android");

		return false;
	}

	public bool HideBanner()
	{
		Logger.Log("Not implemented on Android");
		
		return false;
	}
	#endregion
	
	#region properties
	public bool IsAdShowed
	{
		get{ return isAdShow; }
	}
	
	public bool IsBannerShowed
	{
		get{ return isBannerShow; }
	}
	
	public bool IsProviderEnable
	{
		set{ this.isProviderEnable = value; }
		get{ return this.isProviderEnable; }
	}

    public bool IsCached
    {
        get { return this.isCached; }
    }
	#endregion
	
	#region enums
	/// <summary>
	/// iphone5 is the first member, so it is also the value of a deviceType field that was never
	/// assigned.
	/// </summary>
	enum IOSDeviceType
	{
		iphone5,
		iphone4,
		iphone3,
		ipad,
		ipad3
	}
	#endregion
}
