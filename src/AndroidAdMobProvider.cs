/*
 * Wraps the AdMob Android plugin as a banner-only ads provider. Initialize passes ids[0] to
 * AdMobAndroid.init and listens for AdMob's failed-to-receive callback. ShowBanner creates a
 * banner at the requested placement and marks it shown. That failure callback clears the mark and
 * raises BannerIsNotShownEvent, and HideBanner destroys the banner and raises BannerHideEvent.
 * Interstitial and more-games requests always return false, and each On... helper raises its event
 * only when it has subscribers.
 */
using UnityEngine;

public class AndroidAdMobProvider : MonoBehaviour, IAdsProvider
{

   	bool isBannerShow=false;
    
    bool isCached=false;
    bool isProviderEnable = true;
	public AndroidAdMobProvider(){}
   	
   	public event AdAction FalseBackFromBackgroundEvent;
   	public event AdAction AdFailEvent;
   	public event AdAction EndOfAdEvent;
   	public event AdAction EndOfMoreGamesEvent;
   	public event AdAction ShowAdEvent;
   	public event AdAction ShowMoreGamesEvent;
   	public event AdAction BannerHideEvent;
   	public event AdAction BannerIsNotShownEvent;


	void OnEndOfAd()
	{
		if(EndOfAdEvent!=null)
		{
			EndOfAdEvent();
		}
	
	}
	
	void OnAdFail()
	{
		if(AdFailEvent!=null)
		{
			AdFailEvent();
		}
	}
	
	void OnEndOfMoreGames()
	{
		if(EndOfMoreGamesEvent!=null)
		{
			EndOfMoreGamesEvent();
		}
	
	}
	
	void OnShowAd()
	{
		if(ShowAdEvent!=null)
		{
			ShowAdEvent();
		}
	}
	
	void OnShowMoreGames()
	{
		if(ShowMoreGamesEvent!=null)
		{
			ShowMoreGamesEvent();
		}
	}
	
	void OnBannerHide()
	{
		if(BannerHideEvent!=null)
		{
			BannerHideEvent();
		}
	}
	

	
	void OnBannerNotShown()
	{
		if(BannerIsNotShownEvent!=null)
		{
			BannerIsNotShownEvent();
		}
	}


	/// <summary>
	/// Handler for AdMobAndroidManager.failedToReceiveAdEvent; the error text is ignored. The flag
	/// is cleared before the event fires, so a listener that reacts by showing another banner sees
	/// this one as not shown.
	/// </summary>
	void ShowBannerFail(string text)
	{
		isBannerShow =false;
		OnBannerNotShown();
	}




	
    /**
     *	\~english This method should be called when plugin initialize.
     *	@param parent Parent GameObject
     *  @param ids IDs of application on AdMob services( [0] - BannerID)
     *	
     *	\~russian Метод который вызывается при инициализации плагина.
     *	@param parent Родительский игровой объект
     *  @param ids Параметры приложения
     */
	public void Initialize(Transform parent, string[] ids)
	{

		Logger.Log("Start AdMob Initialization");

   		if(parent!=null)
		{
			transform.parent=parent;
		}

		// ids needs at least one element, the banner id; a null or empty array throws here, before
		// the failure handler is subscribed.
		AdMobAndroid.init( ids[ 0 ] );
	 	AdMobAndroidManager.failedToReceiveAdEvent += ShowBannerFail;

		if(Logger.DEBUG)
		{
			// In debug mode this device's unique identifier is registered as a test device.
			AdMobAndroid.setTestDevices( new string[]{ SystemInfo.deviceUniqueIdentifier } );
			Logger.Log("TEST DEVICE ON");
		}

		Logger.Log("Finish AdMob Initialization");
    }
   	

	public void Initialize(string[] ids)
	{
		this.Initialize(null, ids);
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
	
	public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		
		// The suggested size is never applied, so a caller that accepts only that size gets false
		// and no banner; otherwise the size hint is dropped.
		if(showOnlyInSuggestedSize) return false;
		return this.ShowBanner(bannerPosition);
	}

	 
	public bool ShowBanner(BannerPosition bannerPosition)
	{
		// The flag is set before the position is matched; a position outside the six handled ones
		// creates no banner yet still returns true.
		isBannerShow =true;
        AdMobAndroidAd size = ( PluginManager.GetLocalParameter( "isLandscape" ) == "YES" ) ? AdMobAndroidAd.Banner : AdMobAndroidAd.Banner;
		if (bannerPosition == BannerPosition.bottom_center) {
		AdMobAndroid.createBanner( size, AdMobAdPlacement.BottomCenter );
		}
		else if(bannerPosition == BannerPosition.bottom_left) {

			AdMobAndroid.createBanner( size, AdMobAdPlacement.BottomLeft );
		}
		else if(bannerPosition == BannerPosition.bottom_right) {

			AdMobAndroid.createBanner( size, AdMobAdPlacement.BottomRight );
		}
		else if(bannerPosition == BannerPosition.up_center) {

			AdMobAndroid.createBanner( size, AdMobAdPlacement.TopCenter );
		}
		else if(bannerPosition == BannerPosition.up_left) {

			AdMobAndroid.createBanner( size, AdMobAdPlacement.TopLeft );
		}
		else if(bannerPosition == BannerPosition.up_right) {

			AdMobAndroid.createBanner( size, AdMobAdPlacement.TopRight );
		}

        
        return true;
        
	}



	
	public bool HideBanner()
	{
	
		// Destroys the current banner even if none was created, and always reports success.
		AdMobAndroid.destroyBanner();
		OnBannerHide();
        isBannerShow =false;
		return true;
	}
	
	public bool IsAdShowed
	{
		get { return false; }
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
    public bool IsCached
    {
        get { return isCached; }
    }
}
