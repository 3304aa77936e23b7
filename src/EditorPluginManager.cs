using UnityEngine;
using System;
using System.Collections.Generic;
using PluginManagerSpace;

using ValvitixBanner;
using PluginMessages;

public class EditorPluginManager : PlatformPluginManager 
{
	/// <summary>
	/// Tag of the provider whose fullscreen or more-games ad was last accepted; it is set only
	/// after a successful show.
	/// </summary>
	protected string actualAd;

	/// <summary>
	/// Tag of the provider holding the banner, used by TryShowAd, TryShowMoreGames and HideBanner
	/// to reach that provider; it is only ever set to a tag that was found in adsProviders.
	/// </summary>
	protected string actualBanner;

	/// <summary>
	/// Set by ShowPrompt and ShowPopup and cleared by a button press in OnGUI, which redraws the
	/// dialog every frame while either is true. If both are set, the popup is drawn and the prompt
	/// waits.
	/// </summary>
	bool promptActive;
	bool alertActive;

	/// <summary>
	/// Popup and prompt share these fields, so a later call overwrites the text of an open dialog.
	/// placeholders is edited in place by the prompt's text fields, and its final values are what
	/// OnPomptFinished receives.
	/// </summary>
	string title;
	string message;
	string []buttons;
	string []placeholders;

	public EditorPluginManager()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	
	}

	#region Interface API
	override public bool IsSocialGamingSignedIn()
	{
		// The editor always reports the player as signed in.
		return true;
	}
	override public void Initialize()
	{
		// Params are read before providers are built, and both happen before base.Initialize. The
		// ready handler turns doubleAdsOn off once the plugin manager reports it is ready.
		Logger.Log("initialize editor");
		InitParams();
		InitProviders();
		PluginManager.PluginManagerIsReadyEvent += () => { doubleAdsOn = false; };
		base.Initialize();
	}
	override public void ShowBanner(BannerParameters bannerParameters)
	{
		base.ShowBanner(bannerParameters);

		// Tries banners in sequence order until one provider accepts. failsProtector caps the
		// retries: with bannerSequence.Count of 3 the loop breaks once the counter reaches 4, so
		// at most five ads (Count + 2) are attempted, and unknown tags count as failures.
		if(IsShowingBannerPossible())
		{
			string ad = bannerSequence.GetNextAd();
			int failsProtector = 0;
			
			while(!TryShowBanner(ad, bannerParameters))
			{
				if(failsProtector > bannerSequence.Count)
				{
					break;
				}
				ad = bannerSequence.GetNextAd();
				failsProtector++;
			}
		}
		// Stored even when no banner was shown, so OnBannerIsNotShown can retry with the same
		// parameters.
		lastBannerParameters = bannerParameters;
	
	}
	override public void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
	{
		// The variant is ignored and the ordinary banner path is used.
		Logger.Log("ShowBannerWithVariant IS NOT IMPLEMENTED FOR EDITOR");
		ShowBanner(bannerParameters);
	}
	override public void HideBanner()
	{
		base.HideBanner();
		// These guards cover calls made before InitProviders has run or before any banner was
		// accepted.
		if(adsProviders == null || actualBanner == null) return;
		if(!adsProviders.ContainsKey(actualBanner)) return;
		adsProviders[actualBanner].HideBanner();
	}


	override public void BlockAllAds()
	{
		base.BlockAllAds();
	}
	override public void UnlockAllAds()
	{
		base.UnlockAllAds();
	}
	#endregion

	#region Interface internal logic
	#region ads

	override protected bool TryShowAd(string ad)
	{
		// A visible banner is hidden through its own provider before the fullscreen ad is shown.
		// The ad is then looked up by tag, so ad must be a key of adsProviders.
		if(bannerIsVisible && bannerShowed)
		{ 
			adsProviders[actualBanner].HideBanner();
		}
		bool isShowed = adsProviders[ad].ShowAd();
		if(isShowed) actualAd = ad;
		return isShowed;
	}
	#endregion

	#region game center / google play
	override public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
	}
	override public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		Logger.Log("ShowLeaderboards NOT IMPLEMENTED FOR EDITOR");
	}

	override public bool IsAchievementReached(string achievementId)
	{
		Logger.Log("IsAchievementReached NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	override public void ReportAchievement(string achevemenetId, float percent)
	{
		Logger.Log("ShowLeaderboards NOT IMPLEMENTED FOR ANDROID");
	}

	override public void ResetAchievements()
	{
		Logger.Log("ResetAchievements NOT IMPLEMENTED FOR ANDROID");
	}

	override public void ShowAchievements()
	{
		Logger.Log("ShowAchievements NOT IMPLEMENTED FOR ANDROID");
	}
	#endregion

	#region more games
	override protected bool TryShowMoreGames(string ad)
	{
		if(bannerIsVisible && bannerShowed)
		{
			adsProviders[actualBanner].HideBanner();
		}
		bool isShowed = adsProviders[ad].ShowMoreGames();
		if(isShowed) actualAd = ad;
		return isShowed;
	}
	#endregion
	#region leaderboards
	override public void ReportScore(int score, string leaderboardId)
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
	}

	override public void GetWorldRank(string leaderboard)
	{
		Debug.LogWarning("GetWorldRank NOT IMPLEMENTED FOR EDITOR");
		// Answers at once through the success callback with a fixed rank of "100".
		OnGetWorldRankSucesfull("100");
	}

	override public string GetGameCenterPlayerName()
	{
		Debug.LogWarning("GetGameCenterPlayerName NOT IMPLEMENTED FOR ANDROID");

		return string.Empty;
	}
	#endregion

	#region Inapps
	override public void InitInapps(string[] keys)
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
	}

	override public void BuyInapp(string key)
	{
		// Purchases are kept in PlayerPrefs under Inapp_<key>_bought, so they persist between
		// editor sessions. IsInappBought reads them back with a default of 0, meaning not bought.
		PlayerPrefs.SetInt("Inapp_" + key + "_bought", 1);
		OnPurchaseSucesfull(key);
	}

	override public bool IsInappBought(string key)
	{
		return PlayerPrefs.GetInt("Inapp_" + key + "_bought", 0) == 1;
	}

	override public void DisplayAppInStore(string appId)
	{
		Logger.Log("DisplayAppInStore NOT IMPLEMENTED FOR EDITOR");
	}

	override public void RestoreInapps()
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
		// Restoration reports success immediately without changing any stored purchase.
		OnRestoreInappsSuccesssfull();
	}
	#endregion
	#region Alerts
	override public void ShowPopup(string title, string message, string[] buttons)
	{
		// Only stores the dialog; OnGUI draws it on the following frames and reports the pressed
		// button through OnPopupClick.
		alertActive = true;
		this.title = title;
		this.message = message;
		this.buttons = buttons;


	}
	override public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		promptActive = true;
		this.title = title;
		this.message = message;
		this.placeholders = placeHolders;
	}
	#endregion
	#region Udpate popup
	override public void ShowUpdatePopup()
	{
		// The finish callback fires before the log line, so callers continue as if the popup had
		// been dismissed.
		OnUpdatePopupFinnished();
		Logger.Log("UPDATE POPUP FOR EDITOR IS NOT IMPLEMENTED");
	}
	#endregion

	#region Email composer
	override public bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.LogWarning("ShowMailComposer IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}
	override public bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		Debug.LogWarning("ShowMailComposerWithAttachment IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}
	#endregion

	#region Misc
	override public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		priceSymbol = string.Empty;
		Debug.LogWarning("GetInappPrice IS NOT IMPLEMENTED FOR EDITOR");
		// Returns "0" with an empty symbol so price labels still have text.
		return "0";
	}

	override public string GetAppLink()
	{
		Debug.LogWarning("GetAppLink IS NOT IMPLEMENTED FOR EDITOR");
		return string.Empty;
	}
	#endregion

	#region Propeller
	override public bool LaunchPropeller()
	{
		Debug.LogWarning("LaunchPropeller IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	override public bool LaunchPropellerAferMatch(int score)
	{
		Debug.LogWarning("LaunchPropellerAferMatch IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	override public void GetChallengeCounts()
	{
		Debug.LogWarning("GetChallengeCounts IS NOT IMPLEMENTED FOR EDITOR");
	}
	#endregion

	#endregion

	#region helpers
	public void OnBannerHide()
	{
		// Raised by a provider's BannerHideEvent; clearing the flag lets IsShowingBannerPossible
		// allow the next banner.
		bannerShowed = false;
	}
	
	public void OnBannerIsNotShown()
	{
		bannerShowed = false;
		// A provider reported that it could not show its banner, so the flag is cleared and
		// ShowBanner runs again with the last parameters, moving on to the next ad in the
		// sequence.
		ShowBanner(lastBannerParameters);
	}
	
	public bool TryShowBanner(string banner, BannerParameters bannerParameters)
	{
		// Unknown tags fail without touching state. The provider overload is chosen by
		// haveAdditionalParameters, and bannerShowed and actualBanner are updated only when the
		// provider accepts.
		if(!adsProviders.ContainsKey(banner)) return false;
		if(bannerParameters.haveAdditionalParameters)
		{
			if(!adsProviders[banner].ShowBanner(bannerParameters.position, 
			                                    bannerParameters.aditinalParameters.suggestedSize, 
			                                    bannerParameters.aditinalParameters.showOnlyInSuggestedSize)) return false;
		}
		else
		{
			if(!adsProviders[banner].ShowBanner(bannerParameters.position)) return false;
		}
		bannerShowed = true;
		actualBanner = banner;
		return true;
	}
	
	
	public bool IsShowingBannerPossible()
	{
		// The checks run in a fixed order, and the first blocking condition logs its reason and
		// returns false. An already shown banner, a blocked fullscreen ad, more games, a global ad
		// block, an open Game Center view and a purchase in progress each prevent a new banner.
		if(bannerShowed)
		{
			Logger.Log("Now banner is showed, we will dont show same banner twice");
			return false;
		}
		
		if(adShowed.IsBlocked || moreGamesShowed)
		{
			Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed wait before showing banner");
			return false;
		}
			
		
		if(blockAllAds)
		{
			Logger.Log("Now all ads are blocked, we must wait before showing banner");
			return false;
		}
			
		if(gameCenterDisplayed)
		{
			Logger.Log("Now GameCenter is displayed must wait some time before showing banner");
			return false;
		}
			
		
		if(buyingInAppInProgress)
		{
			Logger.Log("Now Buying of InApp is in progress  must wait some time before showing banner");
			return false;
		}
		
		return true;
	}
	
	void InitProviders()
	{
		adsProviders = new Dictionary<string, IAdsProvider>();
		// Every tag maps to an editor provider that draws an ad, more games or a banner of its own
		// for that network and reports their end; tags must be unique because Dictionary.Add
		// throws on duplicates.
		InitProvider("AM", InterestitialProvider.AM, adsProviders);
		InitProvider("RM", InterestitialProvider.RM, adsProviders);
		InitProvider("CB", InterestitialProvider.CB, adsProviders);
		InitProvider("PH", InterestitialProvider.PH, adsProviders);
		InitProvider("IA", InterestitialProvider.IA, adsProviders);
		InitProvider("MP", InterestitialProvider.MP, adsProviders);
		InitProvider("MM", InterestitialProvider.MM, adsProviders);
		InitProvider("BP", InterestitialProvider.BP, adsProviders);
		InitProvider("AL", InterestitialProvider.AL, adsProviders);
		
		// The FRM entry uses a different provider type. Only its ad-end event is wired, plus the
		// touch enable and disable events that exist on that concrete type, which is why the casts
		// are needed.
		GameObject gObj = new GameObject("FastRevMobProvider", typeof(IOSFastRevmobProvider));
		
		adsProviders.Add("FRM", gObj.GetComponent<IOSFastRevmobProvider>());
		adsProviders["FRM"].Initialize(transform, null);
		adsProviders["FRM"].EndOfAdEvent += EndOfAd;
		adsProviders["FRM"].FalseBackFromBackgroundEvent += () => { };

		((IOSFastRevmobProvider)adsProviders["FRM"]).DisableAllTouchesEvent += OnDisableAllTouches;
		((IOSFastRevmobProvider)adsProviders["FRM"]).EnableAllTouchesEvent += OnEnableAllTouches;
	}
	void InitProvider(string tag, InterestitialProvider providerName, Dictionary<string, IAdsProvider> adsProviders)
	{
		// Each provider lives on its own GameObject named from the tag and receives this manager's
		// transform in Initialize. Its ad-end, more-games-end, banner-failure and banner-hide
		// events are routed back to this class.
		GameObject gObj = new GameObject(tag + "Provider", typeof(ValvitixAdsProvider));
		adsProviders.Add(tag, gObj.GetComponent<ValvitixAdsProvider>());
		ValvitixAdsProvider valvitixAdsProvider = gObj.GetComponent<ValvitixAdsProvider>();
		valvitixAdsProvider.ProviderName = providerName;
		
		adsProviders[tag].Initialize(transform, null);
		adsProviders[tag].EndOfAdEvent += EndOfAd;
		adsProviders[tag].EndOfMoreGamesEvent += EndOfMoreGames;
		adsProviders[tag].BannerIsNotShownEvent += OnBannerIsNotShown;
		adsProviders[tag].BannerHideEvent += OnBannerHide;	
	}
	
	void InitParams()
	{ 
		// The config is loaded by project path; if it is absent, the method returns before parsing
		// and localParameters stays unset.
		TextAsset textAsset = (TextAsset) Resources.LoadAssetAtPath("Assets/Editor/PluginManager/Editor/editorConfig.xml", typeof(TextAsset));

		if(textAsset == null)
		{
			Debug.Log("LOL not exists");
			return;
		}

		Dictionary<string, string> plist = PlistSimpleReader.LoadPlist(textAsset.text);
		// On a parse failure the method logs and requests quit, but execution continues to the
		// lines below it.
		if(!ParsePlist(plist))
		{
			Debug.LogError("ERROR WHILE PARSING PLIST : " + PlistAndAppVerReader.GetBundleIdentifier() + ".plist , check this plist, you must add this to xcode manualy, but this is in xcode catalog");
			Application.Quit();
		}

		Logger.Log("Initialization params from plist");
		
		// localParameters is replaced with a single TEST_INAPP entry each time loading reaches
		// this point.
		localParameters = new Dictionary<string, string>();
		localParameters.Add("TEST_INAPP",  "RAZ_DWA_TRZY_JESTEM_INAPPEM_JAK TY");
	}

	void OnGUI()
	{
		if(promptActive || alertActive) 
		{
			// Layout uses screen fractions: a box over the middle half of the screen, the message
			// below the title, and the controls in a strip from 30% to 70% of the width.
			GUI.Box(new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), title);
			GUI.Label(new Rect(Screen.width*0.3f, Screen.height * 0.35f, Screen.width*0.4f,   Screen.height * 0.1f), message);

			if(alertActive)
			{
				// The 40% strip is split evenly among the buttons. With two buttons each is 0.2
				// wide, the first starting at 0.3 and the second at 0.5 of the screen width.
				float buttonWidth = 0.4f / buttons.Length;
				for(int i = 0; i != buttons.Length; ++i)
				{
					if(GUI.Button(new Rect(Screen.width*(0.3f + i * buttonWidth), Screen.height * 0.5f, Screen.width*buttonWidth, Screen.height * 0.1f), buttons[i]))
					{
						alertActive = false;
						OnPopupClick(buttons[i]);
					}
				}
			}
			else if(promptActive)
			{
				float buttonWidth = 0.4f / placeholders.Length;
				for(int i = 0; i != placeholders.Length; ++i)
				{
					// GUI.TextField returns the edited text every frame, and writing it back into
					// placeholders is what makes typing persist.
					placeholders[i] = GUI.TextField(new Rect(Screen.width*(0.3f + i * buttonWidth), Screen.height * 0.5f, Screen.width*buttonWidth, Screen.height * 0.1f), placeholders[i]);
				}
			
				if(GUI.Button(new Rect(Screen.width * 0.3f, 		Screen.height * 0.6f, 	Screen.width * 0.18f, 	Screen.height * 0.1f), "OK"))
				{
					promptActive = false;
					// Only one or two fields are passed on; any other count closes the prompt
					// without a finish callback.
					if(placeholders.Length == 1) OnPomptFinished(placeholders[0]);
					else if(placeholders.Length == 2) OnPomptFinished(placeholders[0], placeholders[1]);
				}

				if(GUI.Button(new Rect(Screen.width * 0.52f,	Screen.height * 0.6f, 	Screen.width * 0.18f, 	Screen.height * 0.1f), "CANCEL"))
				{
					promptActive = false;
					OnPomptCancelled();
				}
			}

		}
	}

	bool ParsePlist(Dictionary<string, string> plist)
	{		
		// The version comes from the app version reader rather than the plist, and it is split
		// into parts before any key is read.
		actualVersion = PlistAndAppVerReader.GetAppVersion();
		actualVersionParts = ParseVersion(actualVersion);
		Logger.Log("ACTUAL VERSIN IS " + actualVersion);
		// Every key is required, and the first missing or unparsable one returns false, leaving
		// the fields read before it already set. debug is written straight into Logger.DEBUG.
		if(!TryParseBool(plist, "debug", out Logger.DEBUG))
		{
			return false;
		}
		if(!TryParseBool(plist, "isLandscape", out isLandscape))
		{
			return false;
		}
		if(!TryParseFloat(plist, "xmlUpdateInterval_hours", out xmlUpdateIntervalHours))
		{
			return false;
		}
		if(!TryGetString(plist, "xmlUrl", out xmlUrl))
		{
			return false;
		}


		return true;
	}
	#endregion
}
