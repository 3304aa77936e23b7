using UnityEngine;

#if UNITY_IPHONE
public partial class IOSMoPubProvider : MonoBehaviour, IAdsProvider {

	private bool isBannerShow;
	private bool isAdShow;
    private string adUnitId;
    private string[] ids;
    private BannerPosition lastPosition;
    private bool isCached;
    private bool isProviderEnable = true;
	
	#region IAdsProvider implementation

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
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }

    void OnAdFail()
    {
        if (AdFailEvent != null)
            AdFailEvent();
    }

    void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)
            EndOfMoreGamesEvent();
    }

    void OnShowAd()
    {
        if (ShowAdEvent != null)
            ShowAdEvent();
    }

    void OnShowMoreGames()
    {
        if (ShowMoreGamesEvent != null)
            ShowMoreGamesEvent();
    }

    void OnBannerHide()
    {
        if (BannerHideEvent != null)
            BannerHideEvent();
    }

    void OnBannerNotShown()
    {
        isBannerShow = false;

        Logger.Log("MoPub Fail adViewDidFailToLoadAdEvent");

        if (BannerIsNotShownEvent != null)
            BannerIsNotShownEvent();
    }
    void ShowBannerFail(string text)
    {
        isBannerShow = false;

        OnBannerNotShown();
    }

    public void Initialize(Transform parent, string[] ids) 
    {
        Logger.Log("Start MoPub Initialization");

        if (parent != null)
            transform.parent = parent;    //child to core 

        this.ids = ids;
        adUnitId = ids[0];


        Logger.Log("Finish MoPub Initialization");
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

        MoPubBinding.requestInterstitialAd(ids[1], string.Empty);
        isAdShow = true;
        return true;
    }

    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen)
            return ShowAd();
        else return false;
    }

    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        if (showOnlyInSuggestedSize)
            return false;

        return ShowBanner(bannerPosition);
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        MoPubBannerType type;
        if (Screen.width == 1024 || Screen.height == 1024 || Screen.width == 2048 || Screen.height == 2048)
            type = MoPubBannerType.leaderboard_728x90;
        else type = MoPubBannerType.banner_320x50;

        if (bannerPosition == BannerPosition.bottom_center)
        {
            MoPubBinding.createBanner(type, MoPubAdPosition.bottom_center, adUnitId);

        }
        else if (bannerPosition == BannerPosition.bottom_left)
        {
            MoPubBinding.createBanner(type, MoPubAdPosition.bottom_left, adUnitId);
        }
        else if (bannerPosition == BannerPosition.bottom_right)
        {
            MoPubBinding.createBanner(type, MoPubAdPosition.bottom_right, adUnitId);
        }
        else if (bannerPosition == BannerPosition.up_center)
        {
            MoPubBinding.createBanner(type, MoPubAdPosition.top_center, adUnitId);
        }
        else if (bannerPosition == BannerPosition.up_left)
        {
            MoPubBinding.createBanner(type, MoPubAdPosition.top_left, adUnitId);
        }
        else if (bannerPosition == BannerPosition.up_right)
        {
            MoPubBinding.createBanner(type, MoPubAdPosition.top_right, adUnitId);
        }

        isBannerShow = true;
        return true;
    }
    public bool HideBanner()
    {
        MoPubBinding.destroyBanner();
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

    public bool IsCached
    {
        get { return isCached; }
    }
    #endregion
}
#endif
