using UnityEngine;

#if UNITY_IPHONE
public partial class IOSPlayHavenProvider : MonoBehaviour, IAdsProvider {

	private bool isAdShow;

	private PlayHavenManager manager;
	private PlayHavenContentRequester contentRequester;
    private PlayHavenContentRequester moreGamesRequester;
    private bool isCached;
    private bool isProviderEnable = true;

	#region IAdsProvider implementation

    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
    }

    void OnAdFail()
    {
        if (AdFailEvent != null)
            AdFailEvent();
    }

    void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }

    void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)
            EndOfMoreGamesEvent();
    }

    void OnBannerHide()
    {
        if (BannerHideEvent != null)
            BannerHideEvent();
    }

    void OnBannerNotShown()
    {
        if (BannerIsNotShownEvent != null)
            BannerIsNotShownEvent();
    }

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Playhaven Initialization");

        if (parent != null)
            transform.parent = parent;    //child to core 

        Logger.Log("Finish Playhaven Initialization");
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
        if (type == AdType.fullscreen)
        {
            if (contentRequester != null)
            {
                contentRequester.Request();
                contentRequester.PreFetch();
                isAdShow = true;
                return true;
            }
            else return false;
		}
		else return false;
	}

	public bool ShowMoreGames()
    {
        isAdShow = true;
		if (moreGamesRequester != null)
		{
			moreGamesRequester.Request();
			moreGamesRequester.PreFetch();
			return true;
		}
		else return false;
	}

    public bool IsAdShowed
    {
		get {return isAdShow;}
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
