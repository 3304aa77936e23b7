/*
 * Wraps the scene's IOSRevmobProvider as an IAdsProvider that offers fullscreen ads and refuses
 * every other request with false. ShowAd sets isAdShowed and raises DisableAllTouchesEvent before
 * asking RevMob. The RevMob end and failure handlers, subscribed in Initialize, clear that flag,
 * raise EnableAllTouchesEvent and then pass on EndOfAdEvent or AdFailEvent. The flag lets those
 * handlers ignore RevMob ads that other code showed.
 */
using UnityEngine;

namespace PluginManagerSpace
{
	/// <summary>
	/// Shows the fullscreen ad of the IOSRevmobProvider in the scene, with all touches disabled until
	/// that ad ends. Outside the editor the provider is found on Initialize; with none, nothing is shown.
	/// </summary>
	public class IOSFastRevmobProvider : MonoBehaviour, IAdsProvider
	{
		IOSRevmobProvider revmobProvider;
		bool isAdShowed;
		bool isProviderEnable = true;

		public event AdAction FalseBackFromBackgroundEvent;
		public event AdAction AdFailEvent;
		public event AdAction EndOfAdEvent;
		public event AdAction EndOfMoreGamesEvent;
		public event AdAction BannerHideEvent;
		public event AdAction BannerIsNotShownEvent;
		public event AdAction DisableAllTouchesEvent;
		public event AdAction EnableAllTouchesEvent;

		void OnEndOfAd()
		{
			if(EndOfAdEvent != null)
				EndOfAdEvent();
		}

		void OnAdFail()
		{
			if(AdFailEvent != null)
				AdFailEvent();
		}

		void OnDisableAllTouches()
		{
			if(DisableAllTouchesEvent != null)
				DisableAllTouchesEvent();
		}

		void OnEnableAllTouches()
		{
			if(EnableAllTouchesEvent != null)
				EnableAllTouchesEvent();
		}

		public void Initialize(Transform parent, string[] ids)
		{
			if(parent != null)
			{
				transform.parent = parent;
			}
			if(!Application.isEditor)
			{
				// In the editor the field stays null, so Initialize returns early and every ShowAd
				// is refused.
				revmobProvider = (IOSRevmobProvider)FindObjectOfType(typeof(IOSRevmobProvider));
			}
			if(revmobProvider == null)
			{
				Logger.Log("WARNING!!! There is no revmobProvider on scene, FastRevMob will show nothing");
				return;
			}
			revmobProvider.EndOfAdEvent += OnRevmobAdEnd;
			revmobProvider.AdFailEvent += OnRevmobAdFail;
		}

		public void Initialize(string[] ids)
		{
			Initialize(null, ids);
		}

		/// <summary>
		/// The end or failure of the RevMob ad that this provider showed; others are not its own.
		/// </summary>
		void OnRevmobAdEnd()
		{
			if(!isAdShowed) return;
			isAdShowed = false;
			// Touches come back before EndOfAdEvent, so its listeners run with input enabled
			// again.
			OnEnableAllTouches();
			OnEndOfAd();
		}

		void OnRevmobAdFail()
		{
			if(!isAdShowed) return;
			isAdShowed = false;
			OnEnableAllTouches();
			OnAdFail();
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
			if(revmobProvider == null || type != AdType.fullscreen)
			{
				Logger.Log("FastRevMob has no RevMob fullscreen ad to show");
				return false;
			}
			// Set before the call, so an end or failure that RevMob reports during ShowAd is still
			// taken as this provider's.
			isAdShowed = true;
			OnDisableAllTouches();
			return revmobProvider.ShowAd(AdType.fullscreen);
		}

		public bool ShowMoreGames()
		{
			return false;
		}

		public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
		{
			return false;
		}

		public bool ShowBanner(BannerPosition bannerPosition)
		{
			return false;
		}

		public bool HideBanner()
		{
			return false;
		}

		public bool IsAdShowed
		{
			get { return isAdShowed; }
		}

		public bool IsBannerShowed
		{
			get { return false; }
		}

		public bool IsProviderEnable
		{
			get { return isProviderEnable; }
			set { isProviderEnable = value; }
		}

		public bool IsCached
		{
			// Counts as cached whenever a RevMob provider was found, without asking RevMob whether
			// an ad is loaded.
			get { return revmobProvider != null; }
		}
	}
}
