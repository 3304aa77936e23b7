/*
 * Holds the state that the platform's plugin manager shares across networks, and gates every
 * fullscreen ad and more-games request. Initialize reads the parameter plist, builds the banner,
 * ad and more-games sequences, marks the manager ready, tells PluginManager, and shows the update
 * popup when the store version is newer. ShowAd and ShowMoreGames pass the gates in
 * IsShowingAdPossible, then call GetNextAd up to Count times and hand each name to the subclass's
 * TryShowAd or TryShowMoreGames. The raisers clear the busy state, bring back a wanted banner and
 * pass results on to PluginManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The base of the platform's plugin manager: the ad, banner and more-games sequences from the
/// remote parameters, the gates, and the raisers that hand each result on to PluginManager's events.
/// </summary>
public abstract class PlatformPluginManager : MonoBehaviour
{
	protected internal Dictionary<string, IAdsProvider> adsProviders;
	protected AdSequence bannerSequence;
	protected AdSequence adSequence;
	protected AdSequence moreGamesSequence;
	/// <summary>
	/// Only read here, by ShowHiddenBanner; while it is null no banner comes back.
	/// </summary>
	protected BannerParameters lastBannerParameters;

	/// <summary>
	/// bannerIsVisible records what the game asked for through ShowBanner and HideBanner, while
	/// bannerShowed is read as whether a banner is on screen; a banner that is wanted but not shown
	/// is what ShowHiddenBanner restores.
	/// </summary>
	protected internal bool bannerShowed;
	protected internal bool bannerIsVisible;
	/// <summary>
	/// Blocked while a fullscreen ad is in progress; IsShowingAdPossible refuses while it is
	/// blocked.
	/// </summary>
	protected internal Semafor adShowed = new Semafor();
	/// <summary>
	/// Set by ShowMoreGames and cleared by EndOfMoreGames; while set, IsShowingAdPossible refuses
	/// both kinds of request.
	/// </summary>
	protected internal bool moreGamesShowed;
	protected internal bool blockAllAds;
	/// <summary>
	/// Cleared when the game comes back to the front, in OnApplicationPause.
	/// </summary>
	protected internal bool gameCenterDisplayed;
	/// <summary>
	/// Cleared by every popup and prompt raiser.
	/// </summary>
	protected internal bool etceteraDisplayed;
	protected internal bool buyingInAppInProgress;
	protected internal bool isXMLReaded;
	protected internal bool isInitialized;
	protected bool doubleAdsOn;

	protected internal Dictionary<string, string> localParameters;
	protected internal Dictionary<string, string> remoteParameters = new Dictionary<string, string>();

	protected string actualVersion;
	/// <summary>
	/// Compared with the store version in OnXmlLoaded. While it is empty, any store version with a
	/// positive part counts as newer: "1.0" against it gives 1 &gt; 0.
	/// </summary>
	protected int[] actualVersionParts = new int[0];
	protected string actualVersionOnAppstore;
	protected string updateString;
	protected bool isLandscape;
	protected float xmlUpdateIntervalHours;
	/// <summary>
	/// Used as a Resources path: LoadXml passes it to Resources.Load and fetches nothing over the
	/// network.
	/// </summary>
	protected string xmlUrl;
	protected string appId;

	#region Initialization
	/// <summary>
	/// Reads the remote parameters from xmlUrl; a failed read leaves them empty and still counts as
	/// read.
	/// </summary>
	public virtual void Initialize()
	{
		// LoadXml calls its callback before returning, so the manager is ready, or has logged the
		// failure, when Initialize returns.
		LoadXml(xmlUrl, OnXmlLoaded, OnXmlLoadFail);
	}

	void LoadXml(string url, XmlLoadDelegate loaded, XmlLoadFailDelegate failed)
	{
		// A null or empty path skips the load and goes straight to the failure callback.
		TextAsset xml = string.IsNullOrEmpty(url) ? null : Resources.Load(url) as TextAsset;
		if(xml == null)
		{
			failed();
			return;
		}
		loaded(PlistSimpleReader.LoadPlist(xml.text));
	}

	void OnXmlLoadFail()
	{
		Logger.Log("Remote parameters could not be read from " + xmlUrl);
		// An empty dictionary still runs the whole loaded path: sequences are built, the manager
		// is marked ready and PluginManager is told.
		OnXmlLoaded(new Dictionary<string, string>());
	}

	void OnXmlLoaded(Dictionary<string, string> xmlParams)
	{
		remoteParameters = xmlParams;
		bannerSequence = new AdSequence(PluginManager.GetRemoteParameter("BANNER_SEQUENCE"));
		adSequence = new AdSequence(PluginManager.GetRemoteParameter("AD_SEQUENCE"));
		moreGamesSequence = new AdSequence(PluginManager.GetRemoteParameter("MORE_GAMES_SEQUENCE"));
		actualVersionOnAppstore = PluginManager.GetRemoteParameter("APPSTORE_VERSION");
		updateString = PluginManager.GetRemoteParameter("UPDATE_TEXT");
		// Both flags are set before OnPluginManagerIsReady, so a ShowAd called from its listeners
		// passes the isInitialized gate.
		isXMLReaded = true;
		isInitialized = true;
		Logger.Log("Plugin manager is ready");
		PluginManager.OnPluginManagerIsReady();
		// The versions are compared part by part. For store "1.2.10" against 1.2.9, the first two
		// parts are equal and 10 > 9 in the third, so the popup shows.
		if(IsNewerVersion(ParseVersion(actualVersionOnAppstore), actualVersionParts))
		{
			Logger.Log("New version on store " + actualVersionOnAppstore);
			ShowUpdatePopup();
		}
	}

	/// <summary>
	/// The numbers of a version such as "1.2.10"; a part that is not a number counts as 0.
	/// </summary>
	protected internal static int[] ParseVersion(string version)
	{
		// No parts, which IsNewerVersion reads as all zeros.
		if(string.IsNullOrEmpty(version))
		{
			return new int[0];
		}
		string[] parts = version.Split('.');
		int[] numbers = new int[parts.Length];
		for(int i = 0; i != parts.Length; ++i)
		{
			// TryParse writes 0 when it fails, so "1.beta.3" gives 1, 0, 3.
			int.TryParse(parts[i], out numbers[i]);
		}
		return numbers;
	}

	static bool IsNewerVersion(int[] version, int[] than)
	{
		// Runs to the longer array and pads the shorter one with zeros, so "1.2" equals "1.2.0",
		// and "1.2.1" is newer than "1.2".
		for(int i = 0; i < version.Length || i < than.Length; ++i)
		{
			int a = i < version.Length ? version[i] : 0;
			int b = i < than.Length ? than[i] : 0;
			if(a != b)
			{
				return a > b;
			}
		}
		// Equal versions are not newer.
		return false;
	}

	protected internal static bool TryParseBool(Dictionary<string, string> plist, string key, out bool value)
	{
		value = false;
		string text;
		// On a missing key or unparsable text, both value and the result are false; bool.TryParse
		// takes True or False in any letter case.
		return TryGetString(plist, key, out text) && bool.TryParse(text, out value);
	}

	protected internal static bool TryParseFloat(Dictionary<string, string> plist, string key, out float value)
	{
		value = 0;
		string text;
		// Invariant culture, so "1.5" reads as 1.5 whatever the device's locale.
		return TryGetString(plist, key, out text) && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
	}

	protected internal static bool TryGetString(Dictionary<string, string> plist, string key, out string value)
	{
		// A missing key is logged as an error rather than thrown, and value is left null.
		if(!plist.TryGetValue(key, out value))
		{
			Debug.LogError("Plugin manager config has no " + key);
			return false;
		}
		return true;
	}
	#endregion

	#region Ads
	public virtual void ShowBanner(BannerParameters bannerParameters)
	{
		// The base only records that the game wants a banner; it shows nothing itself.
		bannerIsVisible = true;
	}

	public virtual void HideBanner()
	{
		bannerIsVisible = false;
	}

	public virtual void BlockAllAds()
	{
		// While set, ShowAd and ShowMoreGames refuse; banner calls are not gated by it here.
		blockAllAds = true;
	}

	public virtual void UnlockAllAds()
	{
		blockAllAds = false;
	}

	/// <summary>
	/// Asks the networks of the ad sequence in turn until one shows an ad; the manager stays busy
	/// until the ad ends or fails.
	/// </summary>
	public bool ShowAd()
	{
		if(!IsShowingAdPossible())
		{
			return false;
		}
		// Each pass takes the sequence's next name. A network that refuses is unblocked, and the
		// next one is tried.
		for(int i = 0; i != adSequence.Count; ++i)
		{
			// Blocked before asking, so an end or failure that a network reports at once frees it again.
			adShowed.Block();
			if(TryShowAd(adSequence.GetNextAd()))
			{
				return true;
			}
			// Freed after a refusal, so the next network, or a later ShowAd, is not refused as
			// busy.
			adShowed.Unblock();
		}
		Logger.Log("No network of the ad sequence showed an ad");
		// Nothing is on screen now, so a banner that is wanted but not shown comes back, as after
		// an ad ends.
		ShowHiddenBanner();
		return false;
	}

	public bool ShowMoreGames()
	{
		if(!IsShowingAdPossible())
		{
			return false;
		}
		for(int i = 0; i != moreGamesSequence.Count; ++i)
		{
			// Set before each try, as adShowed is in ShowAd, so an end that the network reports at
			// once is cleared through EndOfMoreGames.
			moreGamesShowed = true;
			if(TryShowMoreGames(moreGamesSequence.GetNextAd()))
			{
				return true;
			}
			moreGamesShowed = false;
		}
		Logger.Log("No network of the more games sequence showed more games");
		ShowHiddenBanner();
		return false;
	}

	bool IsShowingAdPossible()
	{
		if(!isInitialized)
		{
			Logger.Log("Plugin Manager is still not initialized");
			return false;
		}
		// One fullscreen ad or more-games page at a time: either one in progress refuses both
		// kinds of request.
		if(adShowed.IsBlocked || moreGamesShowed)
		{
			Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed wait before showing another");
			return false;
		}
		if(blockAllAds)
		{
			Logger.Log("Now all ads are blocked");
			return false;
		}
		return true;
	}

	protected abstract bool TryShowAd(string ad);
	protected abstract bool TryShowMoreGames(string ad);
	public abstract void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters);
	#endregion

	#region Platform services
	public abstract bool IsSocialGamingSignedIn();
	public abstract void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);
	public abstract void ShowLeaderboards(LeaderboardTimeScope timeScope);
	public abstract bool IsAchievementReached(string achievementId);
	public abstract void ReportAchievement(string achievementId, float percent);
	public abstract void ResetAchievements();
	public abstract void ShowAchievements();
	public abstract void ReportScore(int score, string leaderboardId);
	public abstract void GetWorldRank(string leaderboard);
	public abstract string GetGameCenterPlayerName();
	public abstract void InitInapps(string[] keys);
	public abstract void BuyInapp(string key);
	public abstract bool IsInappBought(string key);
	public abstract void DisplayAppInStore(string appId);
	public abstract void RestoreInapps();
	public abstract void ShowPopup(string title, string message, string[] buttons);
	public abstract void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);
	public abstract void ShowUpdatePopup();
	public abstract bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML);
	public abstract bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);
	public abstract string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol);
	public abstract string GetAppLink();
	public abstract bool LaunchPropeller();
	public abstract bool LaunchPropellerAferMatch(int score);
	public abstract void GetChallengeCounts();
	#endregion

	/// <summary>
	/// The game is back in front, so the leaderboards or achievements that the platform showed are
	/// closed.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		// Only on resume; pausing leaves the flag as it is.
		if(!pause)
		{
			gameCenterDisplayed = false;
		}
	}

	#region Raisers
	/// <summary>
	/// A banner hidden for an ad or more games comes back.
	/// </summary>
	void ShowHiddenBanner()
	{
		// Needs three things: the game wants a banner, none is on screen, and there are stored
		// parameters to show it with.
		if(bannerIsVisible && !bannerShowed && lastBannerParameters != null)
		{
			ShowBanner(lastBannerParameters);
		}
	}

	protected void EndOfAd()
	{
		// Unblocked before PluginManager.OnEndOfAd, so its listeners can start the next ad at
		// once.
		adShowed.Unblock();
		ShowHiddenBanner();
		PluginManager.OnEndOfAd();
	}

	protected void AdFail()
	{
		adShowed.Unblock();
		// Frees the gate and restores the banner like EndOfAd, but passes nothing on to
		// PluginManager.
		ShowHiddenBanner();
	}

	protected void EndOfMoreGames()
	{
		// Clears the flag and restores the banner; no PluginManager event is raised here.
		moreGamesShowed = false;
		ShowHiddenBanner();
	}

	protected void OnDisableAllTouches()
	{
		PluginManager.OnDisableAllTouches();
	}

	protected void OnEnableAllTouches()
	{
		PluginManager.OnEnableAllTouches();
	}

	protected void OnPurchaseSucesfull(string key)
	{
		// Cleared on success and on failure alike, before the result reaches PluginManager.
		buyingInAppInProgress = false;
		PluginManager.OnPurchaseSucesfull(key);
	}

	protected void OnPurchaseFail(string key)
	{
		buyingInAppInProgress = false;
		PluginManager.OnPurchaseFail(key);
	}

	protected void OnRestoreInappsSuccesssfull()
	{
		PluginManager.OnRestoreInappsSuccesssfull();
	}

	protected void OnRestoreInappsFail()
	{
		PluginManager.OnRestoreInappsFail();
	}

	protected void OnInitInappsSuccessfull()
	{
		PluginManager.OnInitInappsSuccessfull();
	}

	protected void OnGetWorldRankSucesfull(string rank)
	{
		PluginManager.OnGetWorldRankSucesfull(rank);
	}

	protected void OnGetWorldRankFail()
	{
		PluginManager.OnGetWorldRankFail();
	}

	protected void OnPopupClick(string button)
	{
		// Each popup and prompt result clears etceteraDisplayed before passing the result on.
		etceteraDisplayed = false;
		PluginManager.OnPopupClick(button);
	}

	protected void OnPopupCancelled()
	{
		etceteraDisplayed = false;
		PluginManager.OnPopupCancelled();
	}

	protected void OnPomptFinished(string text)
	{
		etceteraDisplayed = false;
		PluginManager.OnPromptWithOneFieldFinished(text);
	}

	protected void OnPomptFinished(string first, string second)
	{
		etceteraDisplayed = false;
		PluginManager.OnPromptWithTwoFieldFinished(first, second);
	}

	protected void OnPomptCancelled()
	{
		etceteraDisplayed = false;
		PluginManager.OnPromptCancelled();
	}

	protected void OnUpdatePopupFinnished()
	{
		PluginManager.OnUpdatePopupFinnished();
	}
	#endregion
}
