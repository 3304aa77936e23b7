using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
		Plugin Manager for Amazon
	*/
public class AmazonPluginManager: PlatformPluginManager
{
		/**
			Dictionary containing parameters for each vendor 
		*/
		Dictionary<string, string[]> providerKey;
		
	
	
		/**
			Plugin for showing etcetera.unity3d dialogs
		*/
		 AndroidEtceteraProvider etcetera;
		
		/**
			Plugin for showing and working with GameCircle
		*/		
         AmazonGameCircleProvider gameCenter;
		
		/**
			Plugin for showing and working with inaps
		*/
         AmazonIAPProvider storeKit;
	
		/**
			Semaphore for blocking BackFromBackground during some action
		*/
		Semafor backgroundSemafor;
		
		/**
			Current Advertisement
		*/
		protected string actualAd=null;
		
		
		/**
			Current Advertisement for more GAMES
		*/
		protected string actualMoreGames=null;
		
		/**
			Now showed banner
		*/
		string actualBanner;		
	
		
		void Start()
		{
		}
		
		
		
		void Update()
		{
			
		
		}		
		
		
		/**
			 Get the price of InApp product, formatted or not
			@param key - id of product width inapp
			@params getFormattedPrice - true if you want formatted string
			@params priceSymbol - the symbol for current currency
			
		*/
		public  override string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
		{
			// Forwards to the store provider, so the price and symbol come only from storeKit; it
			// must be set by InitProviders before this is called.
			return storeKit.GetInappPrice(key, getFormattedPrice, out priceSymbol);
		}
		
		
		public override string GetAppLink()
		{
			// Builds the store link by appending appId, which ParsePlist reads from the "appId"
			// plist entry.
			return "http://www.amazon.com/gp/mas/dl/android/" + appId;
		}
		
		
			/**
			Initialize singleton
		*/
		public override void Initialize()
		{
			// Must be created before InitPlist, because ParsePlist adds every vendor key into this
			// dictionary.
			providerKey=new Dictionary<string, string[]>();
			
			Logger.Log("initialize amazon");
			
			// Runs before InitProviders, which indexes providerKey for CB, PH, RM, MM, AdMob, AA,
			// MP, EB and AL; a failed parse leaves those keys missing.
			InitPlist();
		
			backgroundSemafor=new Semafor();
			
			InitProviders();
			
			// The base call comes last, after all providers and their event handlers exist.
			base.Initialize();
		
			
		}


		/**
			Analog for show AAd, show banner for android
		*/
		public override void ShowBanner(BannerParameters bannerParameters)
		{
		    
			Logger.Log("Amazon ShowBanner");
			
			base.ShowBanner(bannerParameters);
			if(IsShowingBannerPossible())
			{
				// Tries each banner network from the sequence in turn until one accepts the
				// request.
				string banner=bannerSequence.GetNextAd();
				
				int counter=0;
				while(!TryShowBanner(banner, bannerParameters))
				{
					// The counter allows Count + 2 attempts in all, so with 3 networks in the
					// sequence up to 5 tries are made before giving up.
					if(counter>bannerSequence.Count)
					{
						break;
					}
					banner=bannerSequence.GetNextAd();
					counter++;
				}
			}
			// Saved even when no banner is shown, so OnBannerIsNotShown and the retry coroutine
			// can ask again with the same parameters.
			lastBannerParameters=bannerParameters;
    	}
		
		
		
		public override bool IsSocialGamingSignedIn()
		{
			Logger.Log("Not implemented on Amazon");
			// Always reports signed in, so callers never wait for a sign-in on this platform.
			return true;
		}




		/**
		 	Show an banner with bannerVariant
	 	*/
		public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
		{
			Logger.Log("ShowBannerWithVariant IS NOT IMPLEMENTED FOR AMAZON");
			ShowBanner(bannerParameters);
		}
		
		/**
			Hide banner
		*/
		public override void HideBanner()
		{
			base.HideBanner();
			// Guards the case where no banner has been shown yet, or the last banner's network was
			// never added to adsProviders.
			if(adsProviders==null || actualBanner==null)
				return;
			if(!adsProviders.ContainsKey(actualBanner)) 
				return;
			adsProviders[actualBanner].HideBanner();
		}

		public override void BlockAllAds()
		{
			base.BlockAllAds();

		}



		public override void UnlockAllAds()
		{
			base.UnlockAllAds();
		}



		
		
		/**
			Try to show ad for specified provider
			@param ad - provider key of ad network
			
		*/
		protected override bool TryShowAd(string ad)
		{
			// Indexes the dictionary directly, so a key that InitProviders did not add throws
			// instead of returning false.
			return adsProviders[ad].ShowAd();
		}
		
		/**
			Try to show more games for specified provider
			@param ad - provider key of ad network
		*/
		protected override bool TryShowMoreGames(string ad)
		{
			return adsProviders[ad].ShowMoreGames();
		}

		/**
			Shows leaderboard with specified id
			@param leaderboardId - id of leaderboard to display
		*/
		public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
		{
			if(IsShowingLeaderboardPossible())
			{
				// Hides the banner before the GameCircle overlay; actualBanner is set whenever
				// bannerShowed is true, since TryShowBanner sets both together.
				if(bannerIsVisible && bannerShowed)
				{
					adsProviders[actualBanner].HideBanner();
				}
					gameCenterDisplayed = AGSClient.IsServiceReady();
					gameCenter.ShowLeaderboard(leaderboardId, timeScope);
				
			}
		}
		/**
			Shows leaderboard with id from plist
		*/
		public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
		{
			if(IsShowingLeaderboardPossible())
			{
				if(bannerIsVisible && bannerShowed)
				{
					adsProviders[actualBanner].HideBanner();
				}
				gameCenterDisplayed = AGSClient.IsServiceReady();
				gameCenter.ShowLeaderboards(timeScope);
				
			}
		}
		
		
		
		
		/**
			Shows if achievesemnt is reached or nor
			@param achievementId - id from plist
		*/
		
		public override bool IsAchievementReached(string achievementId)
		{
			return gameCenter.IsAchievementReached(achievementId);
		}
		
		/**
		 	Report achievement
		 	@param achievementId - id from plist or from itunesconnect
		 	@param persent - 0-100, usually 100, for increment achievements
		 	POST-CONDITION: used in most of games
		*/
		public override void ReportAchievement(string achievementId, float percent)
		{
			gameCenter.ReportAchievement(achievementId, percent);
			
		}
		
		/**
		 	PRE-CONDITION: used ONLY FOR DEBUG CHECK BEFORE RELEASE
		 	Reset all achievement
		 	@param achievementId reset
		*/
		public override void ResetAchievements()
		{
			gameCenter.ResetAchievements();
		}
		
		
		/**
		 	Shows achievement dialog
		 	EVENTS: AchievementWindowWillShowEvent|AchievementWindowDidShowEvent
		 	|AchievementWindowWillHideEvent|AchievementWindowDidHideEvent|
	 	*/
		public override void ShowAchievements()
		{
			
			// Achievements use the same gate as leaderboards.
			if(IsShowingLeaderboardPossible())
			{
				if(bannerIsVisible && bannerShowed)
				{
					adsProviders[actualBanner].HideBanner();
				}
					gameCenterDisplayed = AGSClient.IsServiceReady();
					gameCenter.ShowAchievements();
				
			}
		}
		
		/**
			Report score to specified leaderboard
			@param score - player score
			@param leaderboardId - id of leaderboard from plist or itunesconnect
		*/
		public override void ReportScore(int score, string leaderboardId)
		{
			gameCenter.ReportScore(score, leaderboardId);
		}
		
		/**
			Get player rank in the world and in friends in specified leaderboard
			@param leaderboard id from plist or itunesconnect
			EVENTS: GetWorldRankFailEvent| GetWorldRankSucesfullEvent
		*/
		public override void GetWorldRank(string leaderboard)
		{
			
			gameCenter.GetWorldRank(leaderboard);
		}
		
		/**
			Returns player game center name
		*/
		public override string GetGameCenterPlayerName()
		{
			return gameCenter.GetGameCenterPlayerName();
		}


		/**
		 	Initialization In-App products
		 	@param array of string containing id of inapps, from plist or itunesconnect
		*/
		public override void InitInapps(string[] keys)
		{	
			storeKit.InitInapps(keys);
		}


		/**
		 	Buying of InApp product
		 	@param key - id of product from plist or itunesconnect
		 	EVENTS: PurchaseSucesfullEvent|PurchaseFailEvent
		*/
		public override void BuyInapp(string key)
		{
			storeKit.BuyInapp(key);
			buyingInAppInProgress = storeKit.purchaseInProgress;
		}


		/**
			Determine is product withs key is bought
			@param key of inapp
		*/
		public override bool IsInappBought(string key)
		{
			return storeKit.IsInappBought(key);
		}


		/**
		 	Starts restore of Inapp products, MUST BE SEND WHEN BUTTON RESTORE IS CLICKED, creats by apple guidelibes
		 	USES EVENTS: RestoreInappsFailEvent|RestoreInappsSuccessfullEvent
		*/
		public override void RestoreInapps()
		{
			storeKit.RestoreInapps();
		}

		/**
		 	Not implemented for Amazon, only logs a message.
		 	@param appId - application Id.
		*/
		public override void DisplayAppInStore(string appId)
		{
			
			Logger.Log("DisplayAppInStore NOT IMPLEMENTED FOR AMAZON");
			
		}

		/**
		 	Shows popup with specified message
		 	Follow EVENT: PopupButtonClickEvent|PopupCancelledEvent|
		 	@param title 
		 	@param message 
		  	@param buttons - button titles
	    */
		public override void ShowPopup(string title, string message, string[] buttons)
		{
				etceteraDisplayed = true;
				etcetera.ShowPopup(title, message, buttons);
		}
		


		/**
			Shows promt dialog with title and message, all other parameters see in description
			@param title 
			@param message
			@param placeholders - placeholder texts for the fields
			@param autocomplete - bool for switching autocoplete
			
		*/
		public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete )
		{
			etceteraDisplayed = true;
			etcetera.ShowPrompt(title, message, placeHolders, autocomplete);
		}


		/**
			Not implemented for Amazon, only logs a warning.
			@return false, this function is not supported

		*/
		public override bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			Debug.LogWarning("ShowMailComposer IS NOT IMPLEMENTED FOR AMAZON");
			return false;
		}


		/**
			Not implemented for Amazon, only logs a warning.
			@return false, this plugin don't support mail dialog yet


		*/
		public override bool ShowMailComposerWithAttachment(string filePathToAttachment,string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
		{
			Debug.LogWarning("ShowMailComposerWithAttachment IS NOT IMPLEMENTED FOR AMAZON");
			return false;
		}
		
		/**
		 	shows update alert, if new version avalable
		 	see plugin manager settings for check by default
		 	if you want to force check\update\etc, just call this function
		 	EVENTS: UpdatePopupFinnishedEvent
		*/
		public override void ShowUpdatePopup()
		{
			etcetera.ShowUpdatePopup(actualVersionOnAppstore, updateString);
		}
		
		
		/**
		 	Not implemented for Amazon, only logs a warning.
		*/
		public override bool LaunchPropeller()
		{
			Debug.LogWarning("LaunchPropeller IS NOT IMPLEMENTED FOR AMAZON");
			return false;
		}
		
		/**
		 	Not implemented for Amazon, only logs a warning.
		 	@param score - player score
		*/
		public override bool LaunchPropellerAferMatch(int score)
		{
			Debug.LogWarning("LaunchPropellerAferMatch IS NOT IMPLEMENTED FOR AMAZON");
			return false;
		}
		
		
		public override void GetChallengeCounts()
		{
			Debug.LogWarning("GetChallengeCounts IS NOT IMPLEMENTED FOR AMAZON");
		}
		
				
		
		
				/******************** PURE INTERNAL METHODS*************************************/
		
		public void OnBannerHide()
		{
			bannerShowed=false;
		}
		
		
		public void OnBannerIsNotShown()
		{
			bannerShowed=false;
			// A network that fails to fill passes control straight back to ShowBanner, which moves
			// on to the next network in the sequence.
			ShowBanner(lastBannerParameters);
		}
		
		IEnumerator TryShowBannerAgainCoroutine()
		{
			
			yield return  new WaitForSeconds(30);
			ShowBanner(lastBannerParameters);
		}
				
		public bool TryShowBanner(string banner, BannerParameters bannerParameters)
		{
			// Returns false for sequence entries whose network was skipped in InitProviders, such
			// as Kindle-only omissions or empty keys, so the loop moves on.
			if(!adsProviders.ContainsKey(banner)) return false;
			if(bannerParameters.haveAdditionalParameters)
			{
				if(!adsProviders[banner].ShowBanner(bannerParameters.position, bannerParameters.aditinalParameters.suggestedSize, bannerParameters.aditinalParameters.showOnlyInSuggestedSize)) return false;
			}
			else
			{
				if(!adsProviders[banner].ShowBanner(bannerParameters.position)) return false;
			}
			// Both fields are set only after the provider reports success, so HideBanner targets
			// the network that actually shows the banner.
			bannerShowed=true;
			actualBanner=banner;
			return true;
		}
		
		


		/**
			Checks banner preconditions for showing, see realization
		*/
		public bool IsShowingBannerPossible()
		{
			// The checks run in this order, and the first one that fails decides which reason is
			// logged.
			if(!isXMLReaded)
			{
				Logger.Log("XML is not readed, wait for reading xml or error from server");
				return false;
			}
			if(!isInitialized)
			{
				Logger.Log("Plugin Manager is still not initialized, wiat some moment, initialization in progress.");
				return false;
			}
			
			if(bannerShowed)
			{
				Logger.Log("Now banner is showed, we will dont show same banner twice");
				return false;
			}
			
			if(adShowed.IsBlocked || moreGamesShowed)
			{
				Logger.Log("Now "+(moreGamesShowed ? "More Games Ad": "Ad")+" is displayed wait before showing banner");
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
			
			if(etceteraDisplayed)
			{
				Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
				return false;
			}
				
			if(buyingInAppInProgress)
			{
				Logger.Log("Now Buying of InApp is in progress  must wait some time before showing banner");
				return false;
			}

			return true;
		}
		
		/**
			Checks leaderboard preconditions for showing, see realization
		*/
		public bool IsShowingLeaderboardPossible()
		{
			if(adShowed.IsBlocked || moreGamesShowed)
			{
				Logger.Log("Now "+(moreGamesShowed ? "More Games Ad": "Ad")+" is displayed must wait some time before ad will hide");
				return false;
			}
			
			if(blockAllAds)
			{
				Logger.Log("Now all ads are blocked, we must wait for unlock of ads");
				// Unlike the other checks, this one does not refuse, so blocked ads do not stop
				// leaderboards or achievements; the checks below still do.
			}
			
			if(gameCenterDisplayed)
			{
				Logger.Log("Now GameCenter is displayed must wait some time before game center will hide");
				return false;
			}
			if(etceteraDisplayed)
			{
				Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
				return false;
			}
			if(buyingInAppInProgress)
			{
				Logger.Log("Now Buying of InApp is in progress  must wait some time before purchase finished");
				return false;
			}

			return true;
		}
		
		/**
			Initializes plugins
		*/
		private void InitProviders()
		{
			Logger.Log("Init Providers amazon");
			adsProviders=new Dictionary<string, IAdsProvider>();
            

			
			Logger.Log("InitProviders: ");
			GameObject go;
		


			// GameCircle, the store and the popup provider are kept in their own fields rather
			// than in adsProviders, so banner and ad code never selects them.
			go = new GameObject("GameCenterProivider", typeof(AmazonGameCircleProvider));
			gameCenter = go.GetComponent<AmazonGameCircleProvider>();
			gameCenter.Initialize(transform);
			gameCenter.GetWorldRankFailEvent+=OnGetWorldRankFail;
			gameCenter.GetWorldRankSucesfullEvent+=OnGetWorldRankSucesfull;
			gameCenter.FalseBackFromBackgroundEvent+=BlockBackFromBackground;
		
		
		
		
		
			
			Logger.Log("InitProviders: AndroidTapjoyProvider");
			go=new GameObject("TapjoyProvider", typeof(AndroidTapjoyProvider));
		
			string tapjoyAppId = PluginManager.GetLocalParameter("Tapjoy_appId"); 
			string tapjoySecretKey = PluginManager.GetLocalParameter("Tapjoy_secretKey");
			// Tapjoy reads its keys from localParameters rather than providerKey; in
			// InitProviders, localParameters is already set because InitPlist runs first.
			if(tapjoyAppId != string.Empty && tapjoySecretKey != string.Empty)
				go.GetComponent<AndroidTapjoyProvider>().Initialize(transform, new string[] { tapjoyAppId, tapjoySecretKey });
			else
				Logger.Log("WARNING Tapjoy ID IS EMPTY");
		
			Logger.Log("InitProviders: AndroidFlurryProvider");	
			
			
			go = new GameObject("FlurryProvider", typeof(AndroidFlurryProvider));
			
			string flurryAppId = PluginManager.GetLocalParameter("Flurry_appId");
			if(flurryAppId != string.Empty)
				go.GetComponent<AndroidFlurryProvider>().Initialize(transform, new string[] { flurryAppId });
			
		  
			
			
            Logger.Log("InitProviders: AmazonIAPProvider");
			go = new GameObject("StoreKitProivider", typeof(AmazonIAPProvider));
			storeKit = go.GetComponent<AmazonIAPProvider>();
			storeKit.Initialize(transform);
			storeKit.PurchaseSucesfullEvent+=OnPurchaseSucesfull;
			storeKit.PurchaseFailEvent+=OnPurchaseFail;
			storeKit.RestoreInappsFailEvent+=OnRestoreInappsFail;
			storeKit.RestoreInappsSuccessfullEvent+=OnRestoreInappsSuccesssfull;
			storeKit.FalseBackFromBackgroundEvent+=BlockBackFromBackground;
			storeKit.InitInappsSuccessfullEvent+=OnInitInappsSuccessfull;
			
			
			Logger.Log("InitProviders: AndroidEtceteraProvider");
			go=new GameObject("EtceteraProvider", typeof(AndroidEtceteraProvider));
			etcetera=go.GetComponent<AndroidEtceteraProvider>();
			etcetera.Initialize(transform);	
			etcetera.PopupButtonClickEvent+=OnPopupClick;
			etcetera.PopupCancelledEvent+=OnPopupCancelled;
			etcetera.PromptCancelledEvent+=OnPomptCancelled;
			etcetera.PromptWithOneFieldFinishedEvent+=OnPomptFinished;
			etcetera.PromptWithTwoFieldFinishedEvent+=OnPomptFinished;
			etcetera.UpdatePopupFinnishedEvent+=OnUpdatePopupFinnished;
			etcetera.FalseBackFromBackgroundEvent+=BlockBackFromBackground;
		
			
			
			Logger.Log("InitProviders: AndroidChartBoostProvider");
			go=new GameObject("ChartBoostProivider", typeof(AndroidChartBoostProvider));
			adsProviders.Add("CB", go.GetComponent<AndroidChartBoostProvider>());
			// The providerKey index throws if ParsePlist stopped before adding this key.
			adsProviders["CB"].Initialize(transform, this.providerKey["CB"]);	
			adsProviders["CB"].EndOfAdEvent+=EndOfAd;
			adsProviders["CB"].AdFailEvent+=AdFail;
			adsProviders["CB"].EndOfMoreGamesEvent+=EndOfMoreGames;
			adsProviders["CB"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;

			// PlayHaven, MdotM, MoPub, AdBuddiz, Everbadge and AppLovin are never added on Kindle
			// devices, so those keys are missing from adsProviders there.
			if(!PluginManager.isKindleDevice())
			{
				Logger.Log("InitProviders: AndroidPlayHavenProvider");
				go=new GameObject("PlayHavenProivider", typeof(AndroidPlayHavenProvider));
				adsProviders.Add("PH", go.GetComponent<AndroidPlayHavenProvider>());
				adsProviders["PH"].Initialize(transform, this.providerKey["PH"]);	
				adsProviders["PH"].EndOfAdEvent+=EndOfAd;
				adsProviders["PH"].AdFailEvent+=AdFail;
				adsProviders["PH"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
			}
		
			Logger.Log("InitProviders: AndroidRevmobProvider");
			go=new GameObject("RevMobProvider", typeof(AndroidRevmobProvider));
			adsProviders.Add("RM", go.GetComponent<AndroidRevmobProvider>());
			adsProviders["RM"].Initialize(transform, this.providerKey["RM"]);
		
			adsProviders["RM"].EndOfAdEvent+=EndOfAd;
			adsProviders["RM"].AdFailEvent+=AdFail;
			adsProviders["RM"].EndOfMoreGamesEvent+=EndOfMoreGames;
			// Only networks that raise BannerIsNotShownEvent take part in the fallback to the next
			// banner network.
			adsProviders["RM"].BannerIsNotShownEvent+=OnBannerIsNotShown;
			adsProviders["RM"].BannerHideEvent+=OnBannerHide;	
			adsProviders["RM"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
		
			
			go=new GameObject("FastRevMobProvider", typeof(AndroidFastRevmobProvider));
			adsProviders.Add("FRM", go.GetComponent<AndroidFastRevmobProvider>());
			adsProviders["FRM"].Initialize(transform, null);
			adsProviders["FRM"].EndOfAdEvent+=EndOfAd;
			adsProviders["FRM"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
			((AndroidFastRevmobProvider)adsProviders["FRM"]).DisableAllTouchesEvent+=OnDisableAllTouches;
			((AndroidFastRevmobProvider)adsProviders["FRM"]).EnableAllTouchesEvent+=OnEnableAllTouches;
			
			// The Kindle check comes first, so the MM key array is read only on non-Kindle
			// devices.
			if(!PluginManager.isKindleDevice() && providerKey["MM"][0]!=string.Empty && providerKey["MM"][1]!=string.Empty)
			{
				go=new GameObject("MdotMProvider", typeof(AndroidMdotMProvider));
				adsProviders.Add("MM", go.GetComponent<AndroidMdotMProvider>());
				adsProviders["MM"].Initialize(transform, this.providerKey["MM"]);
				adsProviders["MM"].EndOfAdEvent+=EndOfAd;
				adsProviders["MM"].AdFailEvent+=AdFail;
				adsProviders["MM"].EndOfMoreGamesEvent+=EndOfMoreGames;
				adsProviders["MM"].BannerHideEvent+=OnBannerHide;
				adsProviders["MM"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
			}
				
			Logger.Log("InitProviders: AndroidLinkPopupProvider");
			go=new GameObject("LinkPopupProvider", typeof(AndroidLinkPopupProvider));
			adsProviders.Add("LinkPopup", go.GetComponent<AndroidLinkPopupProvider>());
			adsProviders["LinkPopup"].Initialize(transform, null);
			adsProviders["LinkPopup"].EndOfAdEvent+=EndOfAd;
			adsProviders["LinkPopup"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
			
			Logger.Log("InitProviders: ValvitixAdsProvider");
			
			Logger.Log("InitProviders: AndroidAdMobProvider");
			go=new GameObject("AdMobAdsProvider", typeof(AndroidAdMobProvider));
			adsProviders.Add("AdMob", go.GetComponent<AndroidAdMobProvider>());
			adsProviders["AdMob"].Initialize(transform, this.providerKey["AdMob"]);
			// AdMob and AA wire up no ad-end or ad-fail events; they serve banners only.
			adsProviders["AdMob"].BannerIsNotShownEvent+=OnBannerIsNotShown;
			adsProviders["AdMob"].BannerHideEvent+=OnBannerHide;
			
			

			go=new GameObject("AmazonAdsProvider", typeof(AmazonAdsProvider));
			adsProviders.Add("AA", go.GetComponent<AmazonAdsProvider>());
			adsProviders["AA"].Initialize(transform, this.providerKey["AA"]);
			adsProviders["AA"].BannerIsNotShownEvent+=OnBannerIsNotShown;
			adsProviders["AA"].BannerHideEvent+=OnBannerHide;	
			
			if(!PluginManager.isKindleDevice())
			{
				Logger.Log("InitProviders: AndroidMopubProvider");
				if(providerKey["MP"][0]!=string.Empty && providerKey["MP"][1]!=string.Empty)
				{
					go=new GameObject("AndroidMopubProvider", typeof(AndroidMopubProvider));
					adsProviders.Add("MP", go.GetComponent<AndroidMopubProvider>());
					adsProviders["MP"].Initialize(transform, this.providerKey["MP"]);
				    adsProviders["MP"].BannerIsNotShownEvent+=OnBannerIsNotShown;
					adsProviders["MP"].BannerHideEvent+=OnBannerHide;
					adsProviders["MP"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
					adsProviders["MP"].EndOfAdEvent+=EndOfAd;
					adsProviders["MP"].AdFailEvent+=AdFail;
				}
			}
			if(!PluginManager.isKindleDevice())
			{
				Logger.Log("InitProviders: AdBuddiz");
				go=new GameObject("AndroidAdbuddizProvider", typeof(AndroidAdbuddizProvider));
				adsProviders.Add("AB", go.GetComponent<AndroidAdbuddizProvider>());
				adsProviders["AB"].Initialize(transform, null);
				adsProviders["AB"].EndOfAdEvent+=EndOfAd;
				adsProviders["AB"].AdFailEvent+=AdFail;
			}
				
			if(!PluginManager.isKindleDevice()) 
			{
				Logger.Log("ACHTUNG START EB");
				
				go=new GameObject("EverbadgeProvider", typeof(AndroidEverbadgeProvider));
				adsProviders.Add("EB", go.GetComponent<AndroidEverbadgeProvider>());
				adsProviders["EB"].Initialize(transform, this.providerKey["EB"]);
				adsProviders["EB"].EndOfAdEvent+=EndOfAd;
				adsProviders["EB"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
				
				Logger.Log("ACHTUNG END EB");
				
			}
			if(!PluginManager.isKindleDevice())
			{
				Logger.Log("InitProviders: AppLovinProvider");
				if(providerKey["AL"][0]!=string.Empty) 
				{			
				    go=new GameObject("AppLovinProvider", typeof(AndroidAppLovinProvider));
				    adsProviders.Add("AL", go.GetComponent<AndroidAppLovinProvider>());
				    adsProviders["AL"].Initialize(transform, this.providerKey["AL"]);
				    adsProviders["AL"].EndOfAdEvent+=EndOfAd;
				    adsProviders["AL"].AdFailEvent+=AdFail;
				    adsProviders["AL"].EndOfMoreGamesEvent+=EndOfMoreGames;
				    adsProviders["AL"].BannerHideEvent+=OnBannerHide;
				    adsProviders["AL"].BannerIsNotShownEvent+=OnBannerIsNotShown;
				    adsProviders["AL"].FalseBackFromBackgroundEvent+=BlockBackFromBackground;
				}
				else
					Logger.Log("WARNING AppLovin ID IS EMPTY");
			}
			
			
			Logger.Log("After Init Providers android");
			
			
		}
		
		
		void BlockBackFromBackground()
		{
			// Every provider's FalseBackFromBackgroundEvent leads here, blocking the background
			// semaphore while an overlay is up.
			backgroundSemafor.Block();	
		}
		
			

	
		
		
				/**
			Parse plist
		*/
		private void InitPlist()
		{
			// Loads Resources/PluginManager/AndroidParams/androidLocalParameters; if the asset is
			// missing, plistAsset is null and the next line throws.
			TextAsset plistAsset=(TextAsset)Resources.Load("PluginManager/AndroidParams/androidLocalParameters");
			Dictionary<string, string> plist=PlistSimpleReader.LoadPlist(plistAsset.text);
			
			
			
			if(!this.ParsePlist(plist))
			{
				Debug.LogError("ERROR WHILE PARSING PLIST for android, check this plist, you must add this to Assets/Resources/PluginManager/AndroidParams/ plist androidLocalParameters.plist");
				// Application.Quit does not stop this method, so localParameters is still assigned
				// below, and in the editor the quit call does nothing.
				Application.Quit();
			}
			Logger.Log("Initialization params from plist");
			this.localParameters=plist;
			Logger.Log("LocalParameters set");
		}
		

		private bool ParsePlist(Dictionary<string, string> plist)
		{
			// The version is read and parsed before any plist key, so it is set even when the
			// parse fails.
			actualVersion=PlistAndAppVerReader.GetAppVersion();
			actualVersionParts=ParseVersion(actualVersion);
			Logger.Log("ACTUAL VERSIN IS "+actualVersion);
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
			if(!TryGetString(plist, "appId", out appId)) 
			{
				return false;
			}
			// Kindle devices read the xmlUrlKindle entry into the same xmlUrl field.
			if(!PluginManager.isKindleDevice())
			{
			    if(!TryGetString(plist, "xmlUrl", out xmlUrl)) 
			   {
				  return false;
			    }
			}
			else
			{
				if(!TryGetString(plist, "xmlUrlKindle", out xmlUrl)) 
			  {
				  return false;
			   }
			}
			
			// Every vendor key listed below is required; one missing entry fails the whole parse
			// and leaves later vendors out of providerKey.
			string providerName=string.Empty;
			Logger.Log("CB");
			providerName="CB";
			string[] keys=new string[2];
			Logger.Log("Reading plist: Chartboost");
			if(!TryGetString(plist, "ChartBoost_appId", out keys[0])) 
			{
				return false;
			}
			if(!TryGetString(plist, "ChartBoost_appSignature", out keys[1]))
			{
				return false;
			}
			
			providerKey.Add(providerName, keys);
			
			providerName="EB";
			// A fresh array is needed for each vendor, because the dictionary keeps a reference to
			// the earlier one.
			keys=new string[1];
			Logger.Log("Reading plist: Everbadge");
			if(!TryGetString(plist, "Everbadge_id", out keys[0])) 
			{
				return false;
			}
			providerKey.Add(providerName, keys);				

			Logger.Log("PH");
			providerName="PH";
			keys=new string[2];
			Logger.Log("Reading plist: PlayHaven");
			if(!TryGetString(plist, "PlayHaven_token", out keys[0])) 
			{
				return false;
			}
			if(!TryGetString(plist, "PlayHaven_secret", out keys[1])) 
			{
				return false;
			}				
			
			providerKey.Add(providerName, keys);
			
			Logger.Log("RM");
			providerName="RM";
			keys=new string[1];
			Logger.Log("Reading plist: Revmob");
			if(!TryGetString(plist, "RevMob_id", out keys[0])) 
			{
				return false;
			}
			providerKey.Add(providerName, keys);
			
			Logger.Log("MM");
			providerName="MM";
			keys=new string[2];
			
			if(!TryGetString(plist, "MdotM_appid_Banners", out keys[0])) return false;
			if(!TryGetString(plist, "MdotM_appid_Interestitials", out keys[1])) return false;
			
			providerKey.Add(providerName, keys);
			
			Logger.Log("AdMob");
			providerName="AdMob";
			keys=new string[1];
		    Logger.Log("Reading plist: AdMob");
			if(!TryGetString(plist, "AdMob_id", out keys[0])) 
			{
				return false;
			}
			providerKey.Add(providerName, keys);
			
			providerName="AA";
			keys=new string[1];
			Logger.Log("Reading plist: AmazonAds");
			if(!TryGetString(plist, "Amazon_AppKey", out keys[0])) 
			{
				return false;
			}
			providerKey.Add(providerName, keys);
			
			Logger.Log("MP");
			providerName="MP";
			keys=new string[2];
			Logger.Log("Reading plist: MoPub");
			string size="small";
			// Screens with either side at 1024 pixels or more use the "big" MoPub ids; 1024x600
			// gives "MoPub_big_banner", while 800x480 gives "MoPub_small_banner".
			if(Screen.width>=1024 || Screen.height>=1024)
			{
				size="big";
			}
			
			Logger.Log("GET MoPub parameters for "+size);
			if(!TryGetString(plist, "MoPub_"+size+"_banner", out keys[0]))
			{
				return false;
			}
			
			if(!TryGetString(plist, "MoPub_"+size+"_interestitial", out keys[1]))
			{
				return false;
			}
			Logger.Log("GET MoPub parameters for "+size+" COMPLETED");
			providerKey.Add(providerName, keys);
			
			Logger.Log("TJ");
			providerName="TJ";
			keys=new string[2];
			Logger.Log("Reading plist: Tapjoy");
			if(!TryGetString(plist, "Tapjoy_appId", out keys[0])) 
			{
				return false;
			}
			if(!TryGetString(plist, "Tapjoy_secretKey", out keys[1]))
			{
				return false;
			}
			providerKey.Add(providerName, keys);
			
			providerName="AL";
			keys=new string[1];
			Logger.Log("Reading plist: AppLovin");
			if(!TryGetString(plist, "AppLovin_id", out keys[0])) 
			{
				return false;
			}
			providerKey.Add(providerName, keys);
			
			return true;
		}

		

}
