using UnityEngine;

/// <summary>
/// What the Android ad networks that the Android and Amazon managers create share: the IAdsProvider
/// events and their raisers, the parenting under the manager, and false for every kind of ad a
/// network does not offer. A network's SDK that reports back is told this object's name at init and
/// sends the messages below.
/// </summary>
public abstract class AndroidAdsProvider : MonoBehaviour, IAdsProvider
{
	protected bool isAdShow;
	protected bool isBannerShow;
	bool isProviderEnable = true;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	protected void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	protected void OnAdFail()
	{
		if(AdFailEvent != null)
		{
			AdFailEvent();
		}
	}

	protected void OnEndOfAd()
	{
		if(EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	protected void OnEndOfMoreGames()
	{
		if(EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}

	protected void OnBannerHide()
	{
		if(BannerHideEvent != null)
		{
			BannerHideEvent();
		}
	}

	protected void OnBannerNotShown()
	{
		if(BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}

	#region messages from the SDK
	protected virtual void onAdClosed(string info)
	{
		isAdShow = false;
		OnEndOfAd();
	}

	protected void onAdFailed(string info)
	{
		isAdShow = false;
		OnAdFail();
	}

	/// <summary>
	/// A click takes the player out of the game, to the store or the browser.
	/// </summary>
	void onAdClicked(string info)
	{
		OnFalseBackFromBackground();
	}

	void onMoreGamesClosed(string info)
	{
		OnEndOfMoreGames();
	}

	void onBannerFailed(string info)
	{
		isBannerShow = false;
		OnBannerNotShown();
	}
	#endregion

	public void Initialize(Transform parent, string[] ids)
	{
		Logger.Log("Start " + GetType().Name + " Initialization");
		if(parent != null)
		{
			transform.parent = parent;
		}
		Init(ids);
		Logger.Log("Finish " + GetType().Name + " Initialization");
	}

	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}

	/// <summary>
	/// Starts the SDK with the network's keys from the local parameters (null for a network that
	/// takes none).
	/// </summary>
	protected abstract void Init(string[] ids);

	/// <summary>
	/// Every network here shows fullscreen ads.
	/// </summary>
	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	public bool ShowAd()
	{
		return ShowAd(AdType.fullscreen);
	}

	public virtual bool ShowAd(AdType type)
	{
		return false;
	}

	/// <summary>
	/// Shows a fullscreen ad through show; its end or failure comes back as a message.
	/// </summary>
	protected bool ShowFullscreen(AdType type, System.Action show)
	{
		if(type != AdType.fullscreen)
		{
			return false;
		}
		show();
		isAdShow = true;
		return true;
	}

	public virtual bool ShowMoreGames()
	{
		return false;
	}

	/// <summary>
	/// No network here can size its banner, so a request for the suggested size only is refused and
	/// the manager tries the next network.
	/// </summary>
	public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		if(showOnlyInSuggestedSize)
		{
			return false;
		}
		return ShowBanner(bannerPosition);
	}

	public virtual bool ShowBanner(BannerPosition bannerPosition)
	{
		return false;
	}

	public virtual bool HideBanner()
	{
		return false;
	}

	/// <summary>
	/// Raises BannerHideEvent, so the manager may show a banner again.
	/// </summary>
	protected bool BannerHidden()
	{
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
		get { return true; }
	}
}
