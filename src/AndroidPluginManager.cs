/*
 * Drives the native Android plugins. It reads a bundled plist of local parameters and creates one
 * child GameObject per provider. It then forwards banner, ad, leaderboard, achievement, in-app
 * purchase and popup calls to those providers. Initialize must run first: it fills providerKey
 * from the plist and only then builds the providers, which read their keys from that dictionary.
 * Ads providers sit in adsProviders under short codes such as "CB" or "AdMob", and ShowBanner
 * walks bannerSequence through them. Shared flags such as bannerShowed, gameCenterDisplayed,
 * etceteraDisplayed and buyingInAppInProgress decide whether a banner or a leaderboard view may
 * open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AndroidPluginManager:PlatformPluginManager 
{

    /// <summary>
    /// Maps a provider short code ("EB", "CB", "PH", "AL", "RM", "MM", "AdMob", "MP", "TJ") to the
    /// key strings that ParsePlist read for it. InitProviders indexes it directly, so a code
    /// ParsePlist never added throws KeyNotFoundException there.
    /// </summary>
    protected  Dictionary<string,string[]> providerKey=null;
    /// <summary>
    /// Popup and prompt provider. It is null until InitProviders runs, so ShowPopup, ShowPrompt and
    /// ShowUpdatePopup need Initialize first.
    /// </summary>
    protected AndroidEtceteraProvider etcetera=null;
    /// <summary>
    /// Leaderboard, achievement and score provider, created in InitProviders. Every social call
    /// below goes through it without a null check.
    /// </summary>
    protected AndroidGPSProvider gameCenter= null; 
    /// <summary>
    /// In-app purchase provider. BuyInapp reads its purchaseInProgress flag after each purchase
    /// request.
    /// </summary>
    protected AndroidIABProvider storeKit=null;
    /// <summary>
    /// Created in Initialize before InitProviders, because every provider's
    /// FalseBackFromBackgroundEvent ends in BlockBackFromBackground, which calls Block on it.
    /// </summary>
    protected Semafor backgroundSemafor = null;

   protected string actualAd = null;
   protected string actualMoreGames = null;
   /// <summary>
   /// Code of the provider that last showed a banner successfully. It is set only by TryShowBanner
   /// and read by HideBanner and by the leaderboard and achievement views to hide that banner.
   /// </summary>
   protected string actualBanner = null;

   void Start()
   {
   }


    void Update()
    {

    }


    /// <summary>
    /// Delegates to the purchase provider; priceSymbol is filled by that provider's out parameter.
    /// </summary>
    public override string GetInappPrice(string key,bool getFormattedPrice,out string priceSymbol)
    {
        return storeKit.GetInappPrice(key,getFormattedPrice, out priceSymbol);
    }



    /// <summary>
    /// Builds an Android market URI from the appId value that ParsePlist read from the plist key
    /// "appId".
    /// </summary>
    public override string GetAppLink()
    {
        return "market://details?id=" + appId;
    }

    public override bool IsSocialGamingSignedIn()
    {
        return gameCenter.IsSignedIn();
    }






    /// <summary>
    /// Returns false and logs when the local parameters hold no key for the given in-app name;
    /// otherwise key holds the looked-up value.
    /// </summary>
    bool TryGetInappKey(string inapp, out string key)
    {
        key = PluginManager.GetLocalParameterKey(inapp);
        if (key == null)
        {
            Logger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }
        return true;
    }











    /// <summary>
    /// Order matters here: providerKey must exist before InitPlist fills it, the semaphore must
    /// exist before providers can raise background events, and InitProviders reads providerKey.
    /// base.Initialize runs last.
    /// </summary>
    public override void Initialize()
    {
        // Recreated on every call, so the Add calls in ParsePlist never meet codes left over from
        // an earlier Initialize.
        providerKey = new Dictionary<string, string[]>();
	Logger.Log("initialize android");
        InitPlist();

        backgroundSemafor = new Semafor();
        InitProviders();
	base.Initialize();
    }

    /// <summary>
    /// The base call runs first. The banner is attempted only when IsShowingBannerPossible passes
    /// all of its state checks.
    /// </summary>
    public override void ShowBanner(BannerParameters bannerParameters)
    {
	Logger.Log("Android ShowBanner");
        base.ShowBanner(bannerParameters);
        if (IsShowingBannerPossible())
        {
            // Takes providers from bannerSequence until one shows. A code missing from
            // adsProviders simply fails in TryShowBanner and the next one is tried.
            string banner = bannerSequence.GetNextAd();
            int i = 0;
            while (!TryShowBanner(banner, bannerParameters))
            {

                // The counter advances only after a failure, and the break happens once it exceeds
                // Count. With Count 3 the loop makes at most five TryShowBanner calls: the first
                // attempt plus retries at i = 0, 1, 2 and 3.
                if (i > bannerSequence.Count)
                {
                    break;
                }
                banner = bannerSequence.GetNextAd();
                i++;

            }
        }
        // Stored even when no banner was shown, so OnBannerIsNotShown can retry with the same
        // position and size.
        lastBannerParameters = bannerParameters;
    }

    /// <summary>
    /// The variant is ignored on Android and the normal banner path runs.
    /// </summary>
    public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
    {
        Logger.Log("ShowBannerWithVariant IS NOT IMPLEMENTED FOR ANDROID");
        ShowBanner(bannerParameters);
    }

    /// <summary>
    /// The base hide always runs. The provider is only told to hide when a banner code was recorded
    /// and is still registered.
    /// </summary>
    public override void HideBanner()
    {
        base.HideBanner();
        if (adsProviders == null || actualBanner == null)
        {
            return;
        }        
        if (!adsProviders.ContainsKey(actualBanner))
        {
            return;
        }        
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

    /// <summary>
    /// Indexes adsProviders directly, so a code that InitProviders did not register, such as "MM"
    /// with empty keys, throws KeyNotFoundException instead of returning false.
    /// </summary>
    protected override bool TryShowAd(string ad)
    {
        return adsProviders[ad].ShowAd();
    }

    protected override bool TryShowMoreGames(string ad)
    {
        return adsProviders[ad].ShowMoreGames();
    }


    
    /// <summary>
    /// Hides the current banner before opening the leaderboard so the two views do not overlap.
    /// </summary>
    public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        if (!IsShowingLeaderboardPossible())
        {
            return;
        }
        if (bannerIsVisible && bannerShowed)
        {
            adsProviders[actualBanner].HideBanner();
        }
        // Marks the social view as displayed only when the leaderboard id exists in the local
        // parameters. An unknown id still opens the leaderboard but leaves banners unblocked.
        gameCenterDisplayed = PluginManager.GetLocalParameter(leaderboardId) != null;
        gameCenter.ShowLeaderboard(leaderboardId, timeScope);
    }

    public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {
        if (!IsShowingLeaderboardPossible())
        {
            return;
        }
        if (bannerIsVisible && bannerShowed)
        {
            adsProviders[actualBanner].HideBanner();
        }
        // Setting this flag blocks banners and further leaderboard views until it is cleared
        // again.
        gameCenterDisplayed = true;
        gameCenter.ShowLeaderboards(timeScope);
    }


    public override bool IsAchievementReached(string achievementId)
    {
        return gameCenter.IsAchievementReached(achievementId);
    }

    public override void ReportAchievement(string achievementId, float percent)
    {
        gameCenter.ReportAchievement(achievementId, percent);
    }

    public override void ResetAchievements()
    {
        gameCenter.ResetAchievements();
    }

    public override void ShowAchievements()
    {
        if (!IsShowingLeaderboardPossible())
        {
            return;
        }
        if (bannerIsVisible && bannerShowed)
        {
            adsProviders[actualBanner].HideBanner();
        }
        // Same blocking as ShowLeaderboards: banners and other social views are refused while
        // achievements are shown.
        gameCenterDisplayed = true;
        gameCenter.ShowAchievements();
    }

    public override void ReportScore(int score, string leaderboardId)
    {
        gameCenter.ReportScore(score, leaderboardId);
    }


    public override void GetWorldRank(string leaderboard)
    {
        gameCenter.GetWorldRank(leaderboard);
    }


    public override string GetGameCenterPlayerName()
    {
        return gameCenter.GetGameCenterPlayerName();
    }












    public override void InitInapps(string[] keys)
    {
        storeKit.InitInapps(keys);
    }

    /// <summary>
    /// Copies the provider's in-progress flag after starting the purchase. While it is true, both
    /// IsShowingBannerPossible and IsShowingLeaderboardPossible refuse.
    /// </summary>
    public override void BuyInapp(string key)
    {
        storeKit.BuyInapp(key);
        buyingInAppInProgress = storeKit.purchaseInProgress;
    }

    public override bool IsInappBought(string key)
    {
        return storeKit.IsInappBought(key);
    }


    /// <summary>
    /// Only logs; the appId argument is not used on Android.
    /// </summary>
    public override void DisplayAppInStore(string appId)
    {
        Logger.Log("DisplayAppInStore NOT IMPLEMENTED FOR ANDROID");
    }





    public override void RestoreInapps()
    {
        storeKit.RestoreInapps();
    }









    /// <summary>
    /// The flag is raised before the popup opens, so banners and leaderboard views stay blocked
    /// while it is up.
    /// </summary>
    public override void ShowPopup(string title, string message, string[] buttons)
    {
        etceteraDisplayed = true;
        etcetera.ShowPopup(title, message, buttons);
    }

    public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
    {
        etceteraDisplayed = true;
        etcetera.ShowPrompt(title, message, placeHolders, autocomplete);
    }

    /// <summary>
    /// Unlike ShowPopup and ShowPrompt, this does not raise etceteraDisplayed, so banners are not
    /// blocked during the update popup.
    /// </summary>
    public override void ShowUpdatePopup()
    {
        etcetera.ShowUpdatePopup(actualVersionOnAppstore, updateString);
    }




    #region EMAIL AND PROPELLER
    /// <summary>
    /// These members are unsupported on Android: each one logs a warning and returns false, or
    /// returns nothing for GetChallengeCounts.
    /// </summary>
    public override bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Debug.LogWarning("ShowMailComposer IS NOT IMPLEMENTED FOR ANDROID");
        return false;
    }
    public override bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
    {
        Debug.LogWarning("ShowMailComposerWithAttachment IS NOT IMPLEMENTED FOR ANDROID");
        return false;
    }
    public override bool LaunchPropeller()
    {
        Debug.LogWarning("LaunchPropeller IS NOT IMPLEMENTED FOR ANDROID");
        return false;
    }

    public override bool LaunchPropellerAferMatch(int score)
    {
        Debug.LogWarning("LaunchPropellerAferMatch IS NOT IMPLEMENTED FOR ANDROID");
        return false;
    }

    public override void GetChallengeCounts()
    {
        Debug.LogWarning("GetChallengeCounts IS NOT IMPLEMENTED FOR ANDROID");
    }
    #endregion






    #region CALLBACKS
    /// <summary>
    /// Raised by the providers registered for BannerHideEvent. Clearing the flag lets
    /// IsShowingBannerPossible accept the next banner.
    /// </summary>
    public void OnBannerHide()
    {
        bannerShowed = false;
    }
    /// <summary>
    /// Raised when a provider could not show its banner. Clearing bannerShowed first is required,
    /// otherwise IsShowingBannerPossible would refuse the retry through ShowBanner with the last
    /// parameters.
    /// </summary>
    public void OnBannerIsNotShown()
    {
        bannerShowed = false;
        ShowBanner(lastBannerParameters);
    }

    IEnumerator TryShowBannerAgainCoroutine()
    {
        yield return new WaitForSeconds(30.0f);
        ShowBanner(lastBannerParameters);
    }
    #endregion

    #region ACTIONS

    /// <summary>
    /// Returns false without touching state when the code is not registered or the provider
    /// refuses. On success it records the banner as shown and remembers its code.
    /// </summary>
    public bool TryShowBanner(string banner, BannerParameters bannerParameters)
    {
        if (!adsProviders.ContainsKey(banner))
        {
            return false;
        }

        // With additional parameters the provider gets the suggested size and the
        // only-in-suggested-size flag; otherwise only the position is passed.
        if (bannerParameters.haveAdditionalParameters)
        {

            if (!adsProviders[banner].ShowBanner(bannerParameters.position, bannerParameters.aditinalParameters.suggestedSize, bannerParameters.aditinalParameters.showOnlyInSuggestedSize))
            {
                return false;
            }
        }
        else
        {
            if (!adsProviders[banner].ShowBanner(bannerParameters.position))
            {
                return false;
            }
        }
        // State changes only after a confirmed show, so a failed attempt leaves bannerShowed false
        // for the next provider in the ShowBanner loop.
        bannerShowed = true;
        actualBanner = banner;
        return true;
    }

    /// <summary>
    /// Checks run in a fixed order and the first failing one is logged. The banner needs the XML
    /// read, initialization finished and no banner already shown. It also needs no ad or more-games
    /// view, no global block, no social or popup view and no purchase in progress.
    /// </summary>
    public bool IsShowingBannerPossible()
    {
        if (!isXMLReaded)
        {
            Logger.Log("XML is not readed, wait for reading xml or error from server");
            return false;
        }
        if (!isInitialized)
        {
            Logger.Log("Plugin Manager is still not initialized, wiat some moment, initialization in progress.");
            return false;
        }
        if (bannerShowed)
        {
            Logger.Log("Now banner is showed, we will dont show same banner twice");
            return false;
        }
        if (adShowed.IsBlocked || moreGamesShowed)
        {
            Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed wait before showing banner");
            return false;
        }
        if (blockAllAds)
        {
            Logger.Log("Now all ads are blocked, we must wait before showing banner");
            return false;
        }
        if (gameCenterDisplayed)
        {
            Logger.Log("Now GameCenter is displayed must wait some time before showing banner");
            return false;
        }
        if (etceteraDisplayed)
        {
            Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
            return false;
        }
        if (buyingInAppInProgress)
        {
            Logger.Log("Now Buying of InApp is in progress  must wait some time before showing banner");
            return false;
        }
        return true;


    }

    /// <summary>
    /// Unlike the banner check, this one skips the XML, initialization and bannerShowed tests. For
    /// blockAllAds it only logs and continues to the next check.
    /// </summary>
    public bool IsShowingLeaderboardPossible()
    {

        if (adShowed.IsBlocked || moreGamesShowed)
        {
            Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed must wait some time before ad will hide");
            return false;
        }
        if (blockAllAds)
        {
            Logger.Log("Now all ads are blocked, we must wait for unlock of ads");
        }
        if (gameCenterDisplayed)
        {
            Logger.Log("Now GameCenter is displayed must wait some time before game center will hide");
            return false;
        }
        if (etceteraDisplayed)
        {
            Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
            return false;
        }
        if (buyingInAppInProgress)
        {
            Logger.Log("Now Buying of InApp is in progress  must wait some time before purchase finished");
            return false;
        }
        return true;


    }


    #endregion

    #region INIT

    /// <summary>
    /// Creates one GameObject per provider, initializes it with this transform and its keys, and
    /// subscribes this manager to its events. Providers added to adsProviders become reachable by
    /// their short code from ShowBanner, TryShowAd and TryShowMoreGames.
    /// </summary>
    private void InitProviders()
    {
        string providerKeyString;

        Logger.Log("Init Providers android");

        // A fresh dictionary on each call, so the Add calls below cannot collide with codes from
        // an earlier run.
        adsProviders = new Dictionary<string, IAdsProvider>();

        Logger.Log("InitProviders: AndroidGPSProvider");

        //Initialize game center
        GameObject pluginChild = new GameObject("GameCenterProivider", typeof(AndroidGPSProvider));

        providerKeyString = string.Empty;
        gameCenter = pluginChild.GetComponent<AndroidGPSProvider>();
        // The social provider is initialized with a single empty key string.
        gameCenter.Initialize(transform, new string[] { providerKeyString });
        gameCenter.GetWorldRankFailEvent += OnGetWorldRankFail;
        gameCenter.GetWorldRankSucesfullEvent += OnGetWorldRankSucesfull;
        // Like every provider below, a false return from background ends in
        // BlockBackFromBackground.
        gameCenter.FalseBackFromBackgroundEvent += BlockBackFromBackground;


        Logger.Log("InitProviders: TapjoyProvider");



        // The GameObject is created in every case, but Initialize is called only when both local
        // parameters differ from the empty string.
        pluginChild = new GameObject("TapjoyProvider", typeof(AndroidTapjoyProvider));
        string tapjoyAppId = PluginManager.GetLocalParameter("Tapjoy_appId");
        string tapjoySecretKey = PluginManager.GetLocalParameter("Tapjoy_secretKey");
        if (tapjoyAppId != string.Empty && tapjoySecretKey != string.Empty)
        {
            pluginChild.GetComponent<AndroidTapjoyProvider>().Initialize(transform, new string[] { tapjoyAppId, tapjoySecretKey });        
        }
        else
        {
            Logger.Log("WARNING Tapjoy ID IS EMPTY");
        }





        Logger.Log("InitProviders: AndroidFlurryProvider");
        pluginChild = new GameObject("FlurryProvider", typeof(AndroidFlurryProvider));
        providerKeyString = PluginManager.GetLocalParameter("Flurry_appId");
        // Same pattern: the object always exists, and initialization needs a non-empty app id.
        if (providerKeyString != string.Empty)
        {
            pluginChild.GetComponent<AndroidFlurryProvider>().Initialize(transform, new string[] { providerKeyString });
        }
        Logger.Log("InitProviders: AndroidIABProvider");

        //initialize inapps

        pluginChild = new GameObject("StoreKitProivider", typeof(AndroidIABProvider));
        // Reads the store public key from the local parameters and passes it as the only key.
        providerKeyString = PluginManager.GetLocalParameter("Google_PublicKey");
        storeKit = pluginChild.GetComponent<AndroidIABProvider>();
        storeKit.Initialize(transform, new string[] { providerKeyString });
        // The purchase, restore and init results are routed to handlers outside this file.
        storeKit.PurchaseSucesfullEvent += OnPurchaseSucesfull;
        storeKit.PurchaseFailEvent += OnPurchaseFail;
        storeKit.RestoreInappsFailEvent += OnRestoreInappsFail;
        storeKit.RestoreInappsSuccessfullEvent += OnRestoreInappsSuccesssfull;
        storeKit.FalseBackFromBackgroundEvent += BlockBackFromBackground;
        storeKit.InitInappsSuccessfullEvent += OnInitInappsSuccessfull;

        //initialize etcetera


        Logger.Log("InitProviders: AndroidEtceteraProvider");
        pluginChild = new GameObject("EtceteraProvider", typeof(AndroidEtceteraProvider));
        etcetera = pluginChild.GetComponent<AndroidEtceteraProvider>();
        // This provider takes no key array, only the parent transform.
        etcetera.Initialize(transform);
        etcetera.PopupButtonClickEvent += OnPopupClick;
        etcetera.PopupCancelledEvent += OnPopupCancelled;
        etcetera.PromptCancelledEvent += OnPomptCancelled;
        etcetera.PromptWithOneFieldFinishedEvent += OnPomptFinished;
        etcetera.PromptWithTwoFieldFinishedEvent += OnPomptFinished;
        etcetera.UpdatePopupFinnishedEvent += OnUpdatePopupFinnished;
        etcetera.FalseBackFromBackgroundEvent += BlockBackFromBackground;



        //chartBoost
        Logger.Log("InitProviders: AndroidChartBoostProvider");
        pluginChild = new GameObject("ChartBoostProivider", typeof(AndroidChartBoostProvider));
        // "CB" takes both keys from providerKey["CB"], which ParsePlist read as app id and
        // signature.
        adsProviders.Add("CB", pluginChild.GetComponent<AndroidChartBoostProvider>());
        adsProviders["CB"].Initialize(transform, providerKey["CB"]);
        adsProviders["CB"].EndOfAdEvent += EndOfAd;
        adsProviders["CB"].AdFailEvent += AdFail;
        adsProviders["CB"].EndOfMoreGamesEvent += EndOfMoreGames;
        adsProviders["CB"].FalseBackFromBackgroundEvent += BlockBackFromBackground;






        Logger.Log("InitProviders: AndroidPlayHavenProvider");
        pluginChild = new GameObject("PlayHavenProivider", typeof(AndroidPlayHavenProvider));
        adsProviders.Add("PH", pluginChild.GetComponent<AndroidPlayHavenProvider>());
        adsProviders["PH"].Initialize(transform, providerKey["PH"]);
        adsProviders["PH"].EndOfAdEvent += EndOfAd;
        adsProviders["PH"].AdFailEvent += AdFail;
        adsProviders["PH"].FalseBackFromBackgroundEvent += BlockBackFromBackground;







        //Revmob
        Logger.Log("InitProviders: AndroidRevmobProvider");
        pluginChild = new GameObject("RevMobProvider", typeof(AndroidRevmobProvider));
        adsProviders.Add("RM", pluginChild.GetComponent<AndroidRevmobProvider>());
        adsProviders["RM"].Initialize(transform, providerKey["RM"]);
        adsProviders["RM"].EndOfAdEvent += EndOfAd;
        adsProviders["RM"].AdFailEvent += AdFail;
        adsProviders["RM"].EndOfMoreGamesEvent += EndOfMoreGames;
        // Of the providers so far, only "RM" reports banner failures and hides back to this
        // manager.
        adsProviders["RM"].BannerIsNotShownEvent += OnBannerIsNotShown;
        adsProviders["RM"].BannerHideEvent += OnBannerHide;
        adsProviders["RM"].FalseBackFromBackgroundEvent += BlockBackFromBackground;



        //sRevmobs
        Logger.Log("InitProviders: SmallRevMobProvider");
        pluginChild = new GameObject("SmallRevMobProvider", typeof(IOSSmallRevmobProvider));
        adsProviders.Add("rm", pluginChild.GetComponent<IOSSmallRevmobProvider>());
        // Registered under lowercase "rm" with the same keys as "RM". It subscribes to no events,
        // so its ads never call EndOfAd or AdFail.
        adsProviders["rm"].Initialize(transform, providerKey["RM"]);

        
        
        //fastrevmob

        Logger.Log("InitProviders: FastRevMobProvider");
        pluginChild = new GameObject("FastRevMobProvider", typeof(AndroidFastRevmobProvider));
        adsProviders.Add("FRM", pluginChild.GetComponent<AndroidFastRevmobProvider>());
        // "FRM" gets null keys. It additionally reports when all touches should be disabled or
        // enabled again.
        adsProviders["FRM"].Initialize(transform, null);
        adsProviders["FRM"].EndOfAdEvent += EndOfAd;
        adsProviders["FRM"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
        (adsProviders["FRM"] as AndroidFastRevmobProvider).DisableAllTouchesEvent += OnDisableAllTouches;
        (adsProviders["FRM"] as AndroidFastRevmobProvider).EnableAllTouchesEvent += OnEnableAllTouches;

        //MdotM
        Logger.Log("InitProviders: AndroidMdotMProvider");
        // Registered only when both keys are non-empty. When it is skipped, TryShowBanner returns
        // false for "MM", but TryShowAd would throw on it.
        if (providerKey["MM"][0] != string.Empty && providerKey["MM"][1] != string.Empty)
        {
            pluginChild = new GameObject("MdotMProvider", typeof(AndroidMdotMProvider));
            adsProviders.Add("MM", pluginChild.GetComponent<AndroidMdotMProvider>());
            adsProviders["MM"].Initialize(transform, providerKey["MM"]);
            adsProviders["MM"].EndOfAdEvent += EndOfAd;
            adsProviders["MM"].AdFailEvent += AdFail;
            adsProviders["MM"].EndOfMoreGamesEvent += EndOfMoreGames;
            adsProviders["MM"].BannerHideEvent += OnBannerHide;
            adsProviders["MM"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
        }

        //LinkPopup
        Logger.Log("InitProviders: AndroidLinkPopupProvider");
        pluginChild = new GameObject("LinkPopupProvider", typeof(AndroidLinkPopupProvider));
        adsProviders.Add("LinkPopup", pluginChild.GetComponent<AndroidLinkPopupProvider>());
        // "LinkPopup" also gets null keys and reports only the end of an ad and background
        // returns.
        adsProviders["LinkPopup"].Initialize(transform, null);
        adsProviders["LinkPopup"].EndOfAdEvent += EndOfAd;
        adsProviders["LinkPopup"].FalseBackFromBackgroundEvent += BlockBackFromBackground;

        //selfpromo
        Logger.Log("InitProviders: ValvitixAdsProvider");



        //Everbadge
        Logger.Log("InitProviders: EverbadgeProvider");
        pluginChild = new GameObject("EverbadgeProvider", typeof(AndroidEverbadgeProvider));
        adsProviders.Add("EB", pluginChild.GetComponent<AndroidEverbadgeProvider>());
        // "EB" is built from the single id read from "Everbadge_id".
        adsProviders["EB"].Initialize(transform, providerKey["EB"]);
        adsProviders["EB"].EndOfAdEvent += EndOfAd;
        adsProviders["EB"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
        Logger.Log("ACHTUNG END EB");

        //AdMob
        Logger.Log("InitProviders: AndroidAdMobProvider");
        pluginChild = new GameObject("AdMobAdsProvider", typeof(AndroidAdMobProvider));
        adsProviders.Add("AdMob", pluginChild.GetComponent<AndroidAdMobProvider>());
        // "AdMob" reports only banner failures and hides; it does not report ad endings or
        // background returns.
        adsProviders["AdMob"].Initialize(transform, providerKey["AdMob"]);
        adsProviders["AdMob"].BannerIsNotShownEvent += OnBannerIsNotShown;
        adsProviders["AdMob"].BannerHideEvent += OnBannerHide;

        //Mopub Banners
        Logger.Log("InitProviders: AndroidMopubProvider");	
        // Both keys must be non-empty. They are the banner and interstitial ids for the screen
        // size that ParsePlist picked.
        if (providerKey["MP"][0] != string.Empty && providerKey["MP"][1] != string.Empty)
        {
            pluginChild = new GameObject("AndroidMopubProvider", typeof(AndroidMopubProvider));
            adsProviders.Add("MP", pluginChild.GetComponent<AndroidMopubProvider>());
            adsProviders["MP"].Initialize(transform, providerKey["MP"]);
            adsProviders["MP"].BannerIsNotShownEvent += OnBannerIsNotShown;
            adsProviders["MP"].BannerHideEvent += OnBannerHide;
            adsProviders["MP"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
            adsProviders["MP"].EndOfAdEvent += EndOfAd;
            adsProviders["MP"].AdFailEvent += AdFail;
        }

        Logger.Log("InitProviders: AdBuddiz");
        pluginChild = new GameObject("AndroidAdbuddizProvider", typeof(AndroidAdbuddizProvider));
        adsProviders.Add("AB", pluginChild.GetComponent<AndroidAdbuddizProvider>());
        // "AB" is always registered with null keys.
        adsProviders["AB"].Initialize(transform, null);
        adsProviders["AB"].EndOfAdEvent += EndOfAd;
        adsProviders["AB"].AdFailEvent += AdFail;


        //Applovin
        Logger.Log("InitProviders: AppLovinProvider");

        // Only the first key of "AL" is checked, because ParsePlist stores just one.
        if (providerKey["AL"][0] != string.Empty)
        {
            pluginChild = new GameObject("AppLovinProvider", typeof(AndroidAppLovinProvider));
            adsProviders.Add("AL", pluginChild.GetComponent<AndroidAppLovinProvider>());
            adsProviders["AL"].Initialize(transform, providerKey["AL"]);
            adsProviders["AL"].EndOfAdEvent += EndOfAd;
            adsProviders["AL"].AdFailEvent += AdFail;
            adsProviders["AL"].EndOfMoreGamesEvent += EndOfMoreGames;
            adsProviders["AL"].BannerHideEvent += OnBannerHide;
            adsProviders["AL"].BannerIsNotShownEvent += OnBannerIsNotShown;
            adsProviders["AL"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
        }
        else
        {
            Logger.Log("WARNING AppLovin ID IS EMPTY");
        }
        
        Logger.Log("After Init Providers android");
    }
    #endregion

    #region PLIST INIT

    /// <summary>
    /// Shared handler for every provider's FalseBackFromBackgroundEvent; each event blocks the same
    /// semaphore.
    /// </summary>
    void BlockBackFromBackground()
    {
        backgroundSemafor.Block();
    }


    /// <summary>
    /// Resources.Load returns null when the asset is missing, and the .text access then throws
    /// before any parsing happens.
    /// </summary>
    private void InitPlist()
    {
        TextAsset plistInText = (TextAsset)Resources.Load("PluginManager/AndroidParams/androidLocalParameters");
        Dictionary<string, string> localParameters = PlistSimpleReader.LoadPlist(plistInText.text);

        // On a parse failure the error is logged and Application.Quit is requested. The method
        // still goes on to store the parsed parameters.
        if (!ParsePlist(localParameters))
        {
            Debug.LogError("ERROR WHILE PARSING PLIST for android, check this plist, you must add this to Assets/Resources/PluginManager/AndroidParams/ plist androidLocalParameters.plist");
            Application.Quit();
        }
        Logger.Log("Initialization params from plist");
        // Assigns the parsed dictionary to the field of the same name; without this the local
        // parameter lookups used elsewhere have nothing to read.
        this.localParameters = localParameters;
        Logger.Log("LocalParameters set");
    }


    /// <summary>
    /// Reads the general settings first, then the provider keys in a fixed order, returning false
    /// at the first missing key. Providers read before the failing key stay in providerKey, and
    /// later ones are never added.
    /// </summary>
    private bool ParsePlist(Dictionary<string,string> plist)
    {
        // The version comes from the app itself, not from the plist, so it is set even when
        // parsing fails later.
        actualVersion = PlistAndAppVerReader.GetAppVersion();
        actualVersionParts = ParseVersion(actualVersion);
        Logger.Log("ACTUAL VERSIN IS " + actualVersion);
        
        // Writes the plist "debug" value straight into the static Logger.DEBUG flag.
        if (!TryParseBool(plist, "debug", out Logger.DEBUG))
        {
            return false;
        }        

        if (!TryParseBool(plist, "isLandscape", out isLandscape))
        {
            return false;
        }

        // The XML refresh interval is given in hours as a float.
        if (!TryParseFloat(plist, "xmlUpdateInterval_hours", out xmlUpdateIntervalHours))
        {
            return false;
        }
        if (!TryGetString(plist, "appId", out appId))
        {
            return false;
        }
        if (!TryGetString(plist, "xmlUrl", out xmlUrl))
        {
            return false;
        }
            string providerType = string.Empty;
            Logger.Log("ACHTUNG START PARSING REST OF PLIST");
            providerType = "EB";
            // A new array is allocated for each provider because providerKey stores the array
            // reference; reusing one array would overwrite keys already added.
            string[] keys = new string[1];
            Logger.Log("Reading plist: Everbadge");
            if (!TryGetString(plist, "Everbadge_id", out keys[0]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);
            
            providerType = "CB";
            keys = new string[2];

            Logger.Log("Reading plist: Chartboost");
            if (!TryGetString(plist, "ChartBoost_appId", out keys[0]))
            {
                return false;
            }
            if (!TryGetString(plist, "ChartBoost_appSignature", out keys[1]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);


            providerType = "PH";
            keys = new string[2];
            Logger.Log("Reading plist: PlayHaven");

            if (!TryGetString(plist, "PlayHaven_token", out keys[0]))
            {
                return false;
            }
            if (!TryGetString(plist, "PlayHaven_secret", out keys[1]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);


            providerType = "AL";
            keys = new string[1];
            Logger.Log("Reading plist: AppLovin");
            if (!TryGetString(plist, "AppLovin_id", out keys[0]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);


            providerType = "RM";

            keys = new string[1];

            Logger.Log("Reading plist: Revmob");
            if (!TryGetString(plist, "RevMob_id", out keys[0]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);
           

            // These two keys are read without a log line. Their values decide later whether "MM"
            // is registered at all.
            providerType = "MM";
            keys = new string[2];
            if (!TryGetString(plist, "MdotM_appid_Banners", out keys[0]))
            {
                return false;
            }
            if (!TryGetString(plist, "MdotM_appid_Interestitials", out keys[1]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);



            providerType = "AdMob";
            keys = new string[1];
            Logger.Log("Reading plist: AdMob");

            if (!TryGetString(plist, "AdMob_id", out keys[0]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);

            
            providerType = "MP";
            keys = new string[2];
            string size = "small";
            Logger.Log("Reading plist: MoPub");
            // Picks the key set by screen size. A 800x1280 screen is "big" because its height is
            // at least 1024, so the keys are "MoPub_big_banner" and "MoPub_big_interestitial". A
            // 800x480 screen reads the "small" keys.
            if (Screen.width >= 1024 || Screen.height >= 1024)
            {
                size = "big";
            }
            Logger.Log("GET MoPub parameters for "+size);
            if (!TryGetString(plist, "MoPub_" + size + "_banner", out keys[0]))
            {
                return false;
            }
            if (!TryGetString(plist, "MoPub_" + size + "_interestitial", out keys[1]))
            {
                return false;
            }
            Logger.Log("GET MoPub parameters for "+size + " COMPLETED");
            
            providerKey.Add(providerType, keys);
            
            // "TJ" is stored here, but InitProviders reads the two values again through
            // GetLocalParameter rather than from providerKey.
            providerType = "TJ";
            keys = new string[2];

            Logger.Log("Reading plist: Tapjoy");
            if (!TryGetString(plist, "Tapjoy_appId", out keys[0]))
            {
                return false;
            }
            if (!TryGetString(plist, "Tapjoy_secretKey", out keys[1]))
            {
                return false;
            }
            providerKey.Add(providerType, keys);       
        
            // Reached only when every required key was found.
            return true;
    }
    #endregion
}
