/*
 * Drives Burstly interstitials and banners through the IAdsProvider interface. Initialize renames
 * this GameObject to BurstlyProvider, registers that name as the plugin's callback target, creates
 * and caches the Interestitial placement, and records the device type and ids; it must run before
 * any show call. Show methods set isAdShow or isBannerShow. The plugin later reports state changes
 * as "placement|code" strings to BurstlyCallback, which clears those flags and raises the public
 * events through null-checked proxies. Each banner is rebuilt on show and positioned in iOS point
 * coordinates chosen by device type.
 */
using System;
using UnityEngine;

public class BurstlyProvider : MonoBehaviour,IAdsProvider
{
	#region private fields
	/// <summary>
	/// Set by ShowAd and cleared by BurstlyCallback on an interstitial failure, click or close.
	/// Failure and close raise events only while it is true.
	/// </summary>
	bool isAdShow;
	/// <summary>
	/// Set by both ShowBanner overloads and cleared by HideBanner or a banner failure.
	/// </summary>
	bool isBannerShow;
	/// <summary>
	/// Kept from Initialize: ids[0] goes to every placement, ids[1] becomes idBanner, and ids[2] is
	/// the interstitial id.
	/// </summary>
	string[] ids;
	string idBanner; // Banner
	/// <summary>
	/// Keeps the enum default, iphone5, when DiscoverDeviceType finds no matching screen size.
	/// </summary>
	IOSDeviceType deviceType;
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
	/// Expects "placement|code" messages. For example, "Interestitial|4" ends a shown interstitial
	/// and raises EndOfAdEvent. Messages with fewer than two parts, unknown placements and unknown
	/// codes are only logged.
	/// </summary>
	public void BurstlyCallback(string message)
	{
		Logger.Log("Burstly Callback :: "+message);
		
		// break message string in components
		string[] states = message.Split(new char[]{'|'});
		
		if(states.Length >= 2)
		{
			if(states[0]=="Banner")
			{
				// The flag is cleared before the event, so a repeated failure code for the same
				// banner raises nothing.
				if(states[1]=="2" || states[1] == "64")// Failed / FailedLoad
				{
					if(isBannerShow)
					{
						isBannerShow = false;
						OnBannerNotShown();
					}
				}
				else if(states[1]=="32") //Shown
				{
					Logger.Log("BURSTLY SHOW BANNER");
				}
			}
			else if(states[0] == "Interestitial")
			{
				if(states[1]=="2"  || states[1]=="64") // Failed
				{
					if(isAdShow)
					{
						isAdShow=false;
						OnAdFail();
					}
				}
				
				// A click ends the ad even if isAdShow is already false, so EndOfAdEvent can fire
				// after a failure.
				if(states[1]=="16") // Clicked
				{
					isAdShow=false;
					OnEndOfAd();
				}
				else if(states[1]=="32") // Shown
				{
					Logger.Log("BURSTLY SHOW INTERESTITIAL");
				}
				
				
				if(states[1]=="2" || states[1]=="64") // Failed
				{
					if(isAdShow)
					{
						isAdShow=false;
						OnAdFail();
					}
				}
				
				// Closed ends the ad only while it is shown, so a click or failure before it is not
				// reported twice.
				if((states[1]=="4" || states[1]=="128") && isAdShow) // Closed
				{
					isAdShow = false;
					OnEndOfAd();
				}
				else if(states[1]=="1") //Opened
				{
					Logger.Log("BURSTLY SHOW INTERESTITIAL");
				}
			}
		}
	}
	
	/// <summary>
	/// Each On* proxy raises its event only when it has subscribers.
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
	
	#region methods creates banner
	/// <summary>
	/// The default size is 728x90 on ipad and ipad3 and 320x50 elsewhere, including screens left at
	/// the iphone5 default.
	/// </summary>
	void CreateBanner(BannerPosition position)
	{
		if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3)
		{
			this.CreateBanner(position, new Vector2(728, 90));
		}
		else
		{
			this.CreateBanner(position, new Vector2(320, 50));
		}
	}
	
	/// <summary>
	/// Positions come from the point resolution: bottom rows sit at view.y - size.y, centre columns
	/// at (view.x - size.x) / 2, and any other position aligns to the right edge. For example,
	/// bottom_center at 320x50 on a portrait iphone5 (320x568) gives x=0, y=518.
	/// </summary>
	void CreateBanner(BannerPosition position, Vector2 size)
	{
		// IMPORTANT :: this step does necessary for correct resize of banner
		BurstlyAds.removeBannerFromView("Banner");
		BurstlyAds.destroyAdPlacement("Banner");
		
		Vector2 view = GetXCODEResolution();
		
		float bannerY = 0,bannerX = 0;
		
		if(position == BannerPosition.bottom_center || position == BannerPosition.bottom_left || position == BannerPosition.bottom_right)
		{
			bannerY = view.y - size.y;
		}
		else
		{
			bannerY = 0;	
		}
		
		if(position == BannerPosition.bottom_left || position == BannerPosition.up_left)
		{
			bannerX = 0;
		}
		else if(position == BannerPosition.bottom_center || position == BannerPosition.up_center)
		{
			bannerX = (view.x - size.x) / 2;
		}
		else
		{
			bannerX = view.x - size.x;
		}
		
		Logger.Log("CREATE BANNER IN bannerX="+bannerX+" "+"bannerY="+bannerY+" size="+size);
		
		// Reads ids, so calling this before Initialize throws.
		BurstlyAds.createBannerPlacement("Banner", ids[0], idBanner, bannerX, bannerY, size.x, size.y);
	}
	#endregion
	
	#region methods for get current device resolution etc...
	
	/// <summary>
	/// Returns iOS points, not Screen pixels, for banner placement. For example, ipad3 in landscape
	/// gives 1024x768, and iphone3 or iphone4 in portrait give 320x480.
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
	/// Tests either dimension in order, so 1536x2048 misses 480, 960 and 1024 and becomes ipad3.
	/// </summary>
	void DiscoverDeviceType()
	{
		int x = Screen.width  , y = Screen.height ;
		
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
	/// ids needs at least three entries. The rename comes before setCallbackGameObjectName so
	/// plugin messages sent to that name reach BurstlyCallback, and caching right after creation
	/// prepares the first ShowAd.
	/// </summary>
	public void Initialize (Transform parent, string[] ids)
	{
		Logger.Log("Start Burstly Initialization");
		
		if (parent != null) 
		{
			this.transform.parent = parent;
		}

		this.gameObject.name = "BurstlyProvider";
		BurstlyAds.setCallbackGameObjectName("BurstlyProvider");
		BurstlyCurrency.setCallbackGameObjectName("BurstlyProvider");

		BurstlyAds.createInterstitialPlacement("Interestitial", ids[0], ids[2]);
		BurstlyAds.cacheAd("Interestitial");

		DiscoverDeviceType();
		
		this.ids = ids;
		this.idBanner = ids[1];

		Logger.Log("End Burstly Initialization");
	}
	
	public void Initialize(string[] ids)
	{
		Initialize(null,ids);
	}
	
	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}
	
	public bool ShowAd()
	{
		ShowAd(AdType.fullscreen);
		return true;
	}
	
	/// <summary>
	/// Each show re-caches the placement for the next call. isAdShow is set without waiting for a
	/// Shown code, and any non-fullscreen type returns false.
	/// </summary>
	public bool ShowAd(AdType type)
	{
		if(type == AdType.fullscreen)
		{
			BurstlyAds.showAd("Interestitial");
			BurstlyAds.cacheAd("Interestitial");
			isAdShow = true;
			return true;
		}
		return false;
	}
	
	public bool ShowMoreGames()
	{
		Logger.Log("Not implemented on Android");
		return false;
	}

	/// <summary>
	/// The suggested size is used as given on ipad and iphone3 and halved elsewhere. For example,
	/// 640x100 becomes 320x50 on an iphone4.
	/// </summary>
	public bool ShowBanner(BannerPosition bannerPosition,Vector2 suggestedSize,bool showOnlyInSuggestedSize)
	{
		if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.iphone3)
		{
			CreateBanner(bannerPosition,suggestedSize);
		}
		else
		{
			CreateBanner(bannerPosition,suggestedSize/2);
		}
		BurstlyAds.showAd("Banner");
		BurstlyAds.addBannerToView("Banner");
		isBannerShow = true;

		return true;
	}
	
	public bool ShowBanner(BannerPosition bannerPosition)
	{
		CreateBanner(bannerPosition);
		
		BurstlyAds.showAd("Banner");
		BurstlyAds.addBannerToView("Banner");
		isBannerShow = true;

		return true;
	}
	
	/// <summary>
	/// Destroying the placement makes the next ShowBanner build a fresh one. BannerHideEvent is
	/// raised even when no banner was showing.
	/// </summary>
	public bool HideBanner()
	{
		BurstlyAds.removeBannerFromView("Banner");

		BurstlyAds.destroyAdPlacement("Banner");
		isBannerShow = false;

		OnBannerHide();

		return true;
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
}
