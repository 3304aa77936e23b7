using UnityEngine;

/// <summary>
/// Shows the fullscreen ad of the AndroidRevmobProvider in the scene at once, with all touches
/// disabled until that ad ends or fails. It owns no SDK instance; the ad's end and failure reach
/// the manager through the RevMob provider's own events. Takes no keys.
/// </summary>
public class AndroidFastRevmobProvider : AndroidAdsProvider
{
	AndroidRevmobProvider revmobProvider;

	public event AdAction DisableAllTouchesEvent;
	public event AdAction EnableAllTouchesEvent;

	void OnDisableAllTouches()
	{
		if(DisableAllTouchesEvent != null)
		{
			DisableAllTouchesEvent();
		}
	}

	void OnEnableAllTouches()
	{
		if(EnableAllTouchesEvent != null)
		{
			EnableAllTouchesEvent();
		}
	}

	/// <summary>
	/// The RevMob provider must be created first, as the managers do.
	/// </summary>
	protected override void Init(string[] ids)
	{
		revmobProvider = (AndroidRevmobProvider)FindObjectOfType(typeof(AndroidRevmobProvider));
		if(revmobProvider == null)
		{
			Logger.Log("WARNING!!! There is no revmobProvider on scene create one before init FastRevMob");
			return;
		}
		revmobProvider.EndOfAdEvent += RevmobAdEnded;
		revmobProvider.AdFailEvent += RevmobAdEnded;
	}

	public override bool ShowAd(AdType type)
	{
		if(revmobProvider == null)
		{
			Logger.Log("FastRevMob has no RevMob provider to show an ad");
			return false;
		}
		if(type != AdType.fullscreen || !revmobProvider.ShowAd(AdType.fullscreen))
		{
			return false;
		}
		isAdShow = true;
		OnDisableAllTouches();
		return true;
	}

	void RevmobAdEnded()
	{
		if(!isAdShow)
		{
			return;
		}
		isAdShow = false;
		OnEnableAllTouches();
	}
}
