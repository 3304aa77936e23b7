/*
 * Ad provider that shows nothing. Banners are accepted and only flagged, more games is always
 * refused, and a fullscreen ad counts as shown for 0.3 seconds before EndOfAdEvent fires. Each
 * event is raised through a private helper that skips it when no handler is attached.
 */
using UnityEngine;
using System.Collections;

public class EmptyAdProvider : MonoBehaviour, IAdsProvider
{
	private bool isBannerShowed = false;
	private bool isAdShowed = false;
	private bool isProviderEnable = true;
	private bool isCached = true;

	#region Events
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	
	private void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}
	
	private void OnAdFail()
	{
		if(AdFailEvent != null)
		{
			AdFailEvent();
		}
	}
	
	private void OnEndOfAd()
	{
		if(EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}
	
	private void OnEndOfMoreGames()
	{
		if(EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}
	
	private void OnBannerHide()
	{
		if(BannerHideEvent != null)
		{
			BannerHideEvent();
		}
	}
	
	private void OnBannerNotShown()
	{
		if(BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}
	#endregion
	
	#region Interface
	#region Initialization
	/// <summary>
	/// Re-parents only when a parent is given; ids are not used.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		if(parent != null)
		{
			transform.parent = parent;
		}
	}
	
	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}
	#endregion
	
	#region Ads
	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}
	
	public bool ShowAd()
	{
		return ShowAd(AdType.fullscreen);
	}
	
	/// <summary>
	/// Only fullscreen ads are supported, and any other type returns false. The coroutine is
	/// started by name, so the string must match WaitBeforeEndOfAd exactly.
	/// </summary>
	public bool ShowAd(AdType type)
	{
		switch(type)
		{
		case AdType.fullscreen:
			isAdShowed = true;
			StartCoroutine("WaitBeforeEndOfAd");
			Logger.Log("SHOW EMPTY AD HELL YEAH");
			return true;
		}

		return false;
	}
	
	public bool ShowMoreGames()
	{
		return false;
	}
	#endregion
	
	#region Banners
	public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		isBannerShowed = true;
		return true;
	}
	
	public bool ShowBanner(BannerPosition bannerPosition)
	{
		isBannerShowed = true;
		return true;
	}

	/// <summary>
	/// BannerHideEvent is raised before the flag is cleared, so handlers still see IsBannerShowed
	/// as true.
	/// </summary>
	public bool HideBanner()
	{
		OnBannerHide();
		isBannerShowed = false;
		return true;
	}
	#endregion
	
	#region Status
	public bool IsAdShowed
	{
		get
		{
			return isAdShowed;
		}
	}
	
	public bool IsBannerShowed
	{
		get
		{
			return isBannerShowed;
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
	
	/// <summary>
	/// Always true; nothing in this class changes it.
	/// </summary>
	public bool IsCached
	{
		get
		{
			return isCached;
		}
	}
	#endregion
	
	#endregion
	
	#region Helpers
	private IEnumerator WaitBeforeEndOfAd()
	{
		yield return new WaitForSeconds(0.3f);
		isAdShowed = false;
		OnEndOfAd();
	}
	#endregion

}
