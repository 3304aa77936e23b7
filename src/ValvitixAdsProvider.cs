using UnityEngine;
using PluginMessages;

namespace ValvitixBanner
{
	/// <summary>
	/// The editor's own network (ProviderName): it draws an ad, more games or a banner of
	/// its own, reports the end when the player closes them, and the banner's hiding.
	/// </summary>
	public class ValvitixAdsProvider : MonoBehaviour, IAdsProvider
	{
		public InterestitialProvider ProviderName;

		bool isAdShowed;
		bool isMoreGamesShowed;
		bool isBannerShowed;
		bool isProviderEnable = true;
		BannerPosition bannerPosition;

		public event AdAction FalseBackFromBackgroundEvent;
		public event AdAction AdFailEvent;
		public event AdAction EndOfAdEvent;
		public event AdAction EndOfMoreGamesEvent;
		public event AdAction BannerHideEvent;
		public event AdAction BannerIsNotShownEvent;

		void OnEndOfAd()
		{
			if(EndOfAdEvent != null)
				EndOfAdEvent();
		}

		void OnEndOfMoreGames()
		{
			if(EndOfMoreGamesEvent != null)
				EndOfMoreGamesEvent();
		}

		void OnBannerHide()
		{
			if(BannerHideEvent != null)
				BannerHideEvent();
		}

		/// <summary>
		/// The ids are not used; a non-null parent reparents this object, and a null one leaves it
		/// where it is.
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
			// Any type other than fullscreen fails, even while the provider is enabled.
			if(!isProviderEnable || type != AdType.fullscreen) return false;
			Logger.Log(ProviderName + " shows an ad");
			isAdShowed = true;
			return true;
		}

		public bool ShowMoreGames()
		{
			if(!isProviderEnable) return false;
			Logger.Log(ProviderName + " shows more games");
			isMoreGamesShowed = true;
			return true;
		}

		public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
		{
			return ShowBanner(bannerPosition);
		}

		public bool ShowBanner(BannerPosition bannerPosition)
		{
			if(!isProviderEnable) return false;
			Logger.Log(ProviderName + " shows a banner at " + bannerPosition);
			this.bannerPosition = bannerPosition;
			isBannerShowed = true;
			return true;
		}

		/// <summary>
		/// Works whether or not the provider is enabled, and raises BannerHideEvent even when no
		/// banner was showing.
		/// </summary>
		public bool HideBanner()
		{
			isBannerShowed = false;
			OnBannerHide();
			return true;
		}

		void OnGUI()
		{
			if(isBannerShowed)
			{
				// Positions whose name starts with "up" go at the top edge, and any other at 90%
				// of the height; with a height of 800, y is 720 and the box is 80 high, spanning
				// the middle 60% of the width.
				float y = bannerPosition.ToString().StartsWith("up") ? 0 : Screen.height * 0.9f;
				GUI.Box(new Rect(Screen.width * 0.2f, y, Screen.width * 0.6f, Screen.height * 0.1f), ProviderName + " banner");
			}
			if(isAdShowed || isMoreGamesShowed)
			{
				// If both flags are set, the ad is drawn and closed first, and more games stays up
				// until a later close.
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), ProviderName + (isAdShowed ? " ad" : " more games"));
				if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Close"))
				{
					if(isAdShowed)
					{
						isAdShowed = false;
						OnEndOfAd();
					}
					else
					{
						isMoreGamesShowed = false;
						OnEndOfMoreGames();
					}
				}
			}
		}

		public bool IsAdShowed
		{
			get { return isAdShowed; }
		}

		public bool IsBannerShowed
		{
			get { return isBannerShowed; }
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
}
