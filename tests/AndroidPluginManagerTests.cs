/*
 * Starts the plugin manager on the Android platform and checks what it builds and how it
 * arbitrates between ads, banners, leaderboards, popups and purchases. The device model set before
 * each start decides the manager type: an Amazon model yields an AmazonPluginManager, another
 * model an AndroidPluginManager. Start creates the PluginManager object, runs one frame and finds
 * the platform manager by type; StartFromEdited does the same from edited copies of the two
 * parameter files. Handlers added to PluginManager's static events are removed within the test
 * that added them, before its asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The Android plugin manager, and the Amazon one on a Kindle, as PluginManager starts them on the Android platform.</summary>
public class AndroidPluginManagerTests : IDisposable
{
	static readonly BannerParameters Bottom = new BannerParameters { position = BannerPosition.bottom_center };
	static readonly string LocalParameters = "Resources/PluginManager/AndroidParams/androidLocalParameters.xml";
	/// <summary>
	/// Records, in order, what the subscribed events and handlers report.
	/// </summary>
	readonly List<string> heard = new List<string>();

	public AndroidPluginManagerTests()
	{
		Device("samsung GT-I9300");
		// Lower than the 1.1 the update popup names, so starting offers the update.
		Application.version = "1.0";
	}

	static void Device(string model)
	{
		// Old managers are marked first, then the scene is replaced; the model set last decides
		// which manager the next Start gets.
		Leave();
		Scene.New();
		Application.platform = RuntimePlatform.Android;
		SystemInfo.deviceModel = model;
	}

	public void Dispose()
	{
		Leave();
		SystemInfo.deviceModel = "PC";
	}

	/// <summary>
	/// The SDKs' static events (AdMob's, Amazon's) outlive the scene: a manager left behind must read
	/// as not started, or a later test's banner failure would reach it.
	/// </summary>
	static void Leave()
	{
		foreach (PlatformPluginManager old in UnityEngine.Object.FindObjectsOfType(typeof(PlatformPluginManager))) old.isXMLReaded = false;
	}

	static PlatformPluginManager Start()
	{
		new GameObject("PluginManager", typeof(PluginManager));
		Host.Frame();
		return (PlatformPluginManager)UnityEngine.Object.FindObjectOfType(typeof(PlatformPluginManager));
	}

	static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>Starts from a copy of the data files (the local and the remote parameters) as edit has changed them.</summary>
	static string StartFromEdited(Func<string, string> edit, out PlatformPluginManager manager)
	{
		// A fresh random directory under the temp path, so runs do not share copies.
		var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		foreach (var file in new[] { LocalParameters, "Resources/PluginManager/remoteParameters.xml" })
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, file)));
			// Each original is read from the sources, passed through edit, and written at the same
			// relative path in the copy.
			var text = File.ReadAllText(Path.Combine(Scene.Src, file));
			File.WriteAllText(Path.Combine(dir, file), edit(text));
		}
		Application.dataPath = dir;
		PlatformPluginManager started = null;
		// A start that throws arrives wrapped in TargetInvocationException; the half-started
		// manager is then found by type so the test can inspect it, and the log still holds what
		// was written.
		var log = Scene.Logged(() => { try { started = Start(); } catch (TargetInvocationException) { started = Find<PlatformPluginManager>(); } });
		Directory.Delete(dir, true);
		manager = started;
		return log;
	}

	static string Blank(string text, params string[] keys)
	{
		// Keeps the key and the opening string tag and drops the value up to the next tag:
		// <key>AppLovin_id</key><string>x</string> becomes
		// <key>AppLovin_id</key><string></string>.
		foreach (var key in keys) text = Regex.Replace(text, "(<key>" + key + "</key>\\s*<string>)[^<]*", "$1");
		return text;
	}

	[Fact]
	public void ManagersStartFromTheLocalParametersWithTheirProviders()
	{
		AdAction onReady = () => heard.Add("ready");
		PluginManager.PluginManagerIsReadyEvent += onReady;
		var android = Start();
		Assert.IsType<AndroidPluginManager>(android);
		// The order is checked too, as the provider dictionary lists its keys.
		Assert.Equal("CB PH RM rm FRM MM LinkPopup EB AdMob MP AB AL", string.Join(" ", android.adsProviders.Keys));
		Assert.Equal("tapjoy-app-id", PluginManager.GetLocalParameter("Tapjoy_appId"));

		Device("Amazon KFTT");
		var kindle = Start();
		PluginManager.PluginManagerIsReadyEvent -= onReady;
		Assert.IsType<AmazonPluginManager>(kindle);
		Assert.Equal("CB RM FRM LinkPopup AdMob AA", string.Join(" ", kindle.adsProviders.Keys));
		// One ready event per start.
		Assert.Equal(new[] { "ready", "ready" }, heard);
		Assert.True(kindle.isInitialized && kindle.isXMLReaded);

		Device("samsung GT-I9300");
		// Blanking these three values leaves MM, MP and AL out: nine providers instead of twelve.
		StartFromEdited(text => Blank(text, "MdotM_appid_Banners", "MoPub_big_interestitial", "AppLovin_id"), out var withoutKeys);
		Assert.Equal("CB PH RM rm FRM LinkPopup EB AdMob AB", string.Join(" ", withoutKeys.adsProviders.Keys));
	}

	[Fact]
	public void BannerFallsBackToTheNextNetworkWhenOneFailsLater()
	{
		var manager = Start();
		manager.ShowBanner(Bottom);
		// AdMob is the first to take the bottom banner.
		Assert.True(manager.adsProviders["AdMob"].IsBannerShowed);

		// AdMob's manager hands the failure to this network (its static event also reaches earlier tests' networks).
		Find<AndroidAdMobProvider>().SendMessage("ShowBannerFail", "no fill");
		Assert.False(manager.adsProviders["AdMob"].IsBannerShowed);
		// MP takes over, and the manager still counts the banner as shown.
		Assert.True(manager.adsProviders["MP"].IsBannerShowed);
		Assert.True(manager.bannerShowed);

		manager.HideBanner();
		// Hiding reaches whichever network holds the banner now.
		Assert.False(manager.adsProviders["MP"].IsBannerShowed);
		Assert.False(manager.bannerShowed);
	}

	[Fact]
	public void AdShowsWithTouchesOffAndItsEndFreesTheManager()
	{
		AdAction onEnd = () => heard.Add("end"), onOff = () => heard.Add("touches off"), onOn = () => heard.Add("touches on");
		PluginManager.EndOfAdEvent += onEnd;
		PluginManager.DisableAllTouchesEvent += onOff;
		PluginManager.EnableAllTouchesEvent += onOn;
		var manager = Start();
		// The first ad goes to RevMob's fullscreen; a second request is refused while it is up.
		Assert.Contains("RevMob.ShowFullscreen", Scene.Logged(() => Assert.True(manager.ShowAd())));
		Assert.False(manager.ShowAd());
		Find<AndroidRevmobProvider>().UserClosedTheAd("Fullscreen");

		// Closing the ad lifts the block on adShowed.
		Assert.False(manager.adShowed.IsBlocked);
		Assert.True(manager.ShowAd());
		Find<AndroidChartBoostProvider>().SendMessage("onAdFailed", "no fill");
		// RevMob's more games only opens a link and ends at once, which frees the manager.
		Assert.True(manager.ShowMoreGames());
		PluginManager.EndOfAdEvent -= onEnd;
		PluginManager.DisableAllTouchesEvent -= onOff;
		PluginManager.EnableAllTouchesEvent -= onOn;

		// One of each: the failed second ad and the more-games link add none of these three to
		// heard.
		Assert.Equal(new[] { "touches off", "end", "touches on" }, heard);
		Assert.False(manager.adShowed.IsBlocked || manager.moreGamesShowed);
	}

	[Fact]
	public void SmallRevmobWithNoRevmobRefusesAndAdBuddizsCloseOrFailureFreesTheManager()
	{
		// With the ad order "FRM,CB,RM" replaced by "rm,AB", the small RevMob cannot show and
		// AdBuddiz takes the ad.
		StartFromEdited(text => text.Replace("FRM,CB,RM", "rm,AB"), out var manager);
		Assert.Contains("AdBuddizAndroid.showAd()", Scene.Logged(() => Assert.True(manager.ShowAd())));
		Assert.False(manager.ShowAd());
		Find<AndroidAdbuddizProvider>().SendMessage("onAdClosed", "");
		Assert.True(manager.ShowAd());
		// A failure frees the manager as a close does.
		Find<AndroidAdbuddizProvider>().SendMessage("onAdFailed", "no fill");
		Assert.False(manager.adShowed.IsBlocked);
	}

	[Fact]
	public void EachAndroidNetworkShowsItsAdThroughItsSdkAndHearsItsEnd()
	{
		var manager = Start();
		// Every tag here answers the same onAdClosed message, and heard must list them in this
		// order.
		foreach (var tag in new[] { "CB", "PH", "MM", "LinkPopup", "EB", "MP", "AB", "AL" })
		{
			var network = manager.adsProviders[tag];
			network.EndOfAdEvent += () => heard.Add(tag);
			var log = Scene.Logged(() => Assert.True(network.ShowAd()));
			// The SDK call is the first thing logged, a Class.Method( at the start.
			Assert.Matches(@"^\w+\.\w+\(", log);
			Assert.True(network.IsAdShowed);
			((Component)network).SendMessage("onAdClosed", "");
			Assert.False(network.IsAdShowed);
		}
		Assert.Equal(new[] { "CB", "PH", "MM", "LinkPopup", "EB", "MP", "AB", "AL" }, heard);
	}

	[Fact]
	public void LeaderboardHidesTheBannerFirst()
	{
		var manager = Start();
		manager.ShowBanner(Bottom);
		// The leaderboard name is mapped: leaderboard_best_time reaches the SDK as
		// best-time-leaderboard-id.
		var log = Scene.Logged(() => manager.ShowLeaderboard("leaderboard_best_time", LeaderboardTimeScope.AllTime));
		// The banner is destroyed before the leaderboard is asked for.
		Assert.True(log.IndexOf("AdMobAndroid.destroyBanner") < log.IndexOf("PlayGameServices.showLeaderboard(best-time-leaderboard-id)"));
		Assert.False(manager.bannerShowed);
	}

	[Fact]
	public void PurchaseIsAnsweredUnpaidAndAPaidOneIsKept()
	{
		AdActionString onFail = key => heard.Add("failed " + key), onBought = key => heard.Add("bought " + key);
		PluginManager.PurchaseFailEvent += onFail;
		PluginManager.PurchaseSucesfullEvent += onBought;
		var manager = Start();
		// The first answer is a failure, so the item is not yet owned.
		manager.BuyInapp("iap_no_ads");
		Assert.False(manager.IsInappBought("iap_no_ads"));
		// The store answers with its own product id; it maps back to iap_no_ads, which is then
		// kept as bought.
		Find<AndroidIABProvider>().SendMessage("purchaseSucceeded", "com.example.game.no_ads");
		PluginManager.PurchaseFailEvent -= onFail;
		PluginManager.PurchaseSucesfullEvent -= onBought;

		Assert.Equal(new[] { "failed iap_no_ads", "bought iap_no_ads" }, heard);
		Assert.True(manager.IsInappBought("iap_no_ads"));
	}

	[Fact]
	public void PopupClickReachesPluginManagersEvent()
	{
		PluginManager.PopupButtonClickEvent += heard.Add;
		Start();
		PluginManager.ShowPopup("Rate us", "Like it?", new[] { "Later", "Rate" });
		// The clicked button's title is what the event passes on.
		Find<AndroidEtceteraProvider>().SendMessage("alertButtonClicked", "Rate");
		PluginManager.PopupButtonClickEvent -= heard.Add;
		Assert.Equal(new[] { "Rate" }, heard);
	}

	[Fact]
	public void NewerVersionShowsTheUpdatePopupWhoseButtonOpensTheStore()
	{
		AdAction onUpdate = () => heard.Add("updated");
		PluginManager.UpdatePopupFinnishedEvent += onUpdate;
		var log = Scene.Logged(() => Start());
		// Pressing Update opens the store page and ends the update popup.
		log += Scene.Logged(() => Find<AndroidEtceteraProvider>().SendMessage("alertButtonClicked", "Update"));
		PluginManager.UpdatePopupFinnishedEvent -= onUpdate;

		Assert.Contains("EtceteraAndroid.showAlert(Version 1.1, A new version is out. Update now?, [Update, Later])", log);
		Assert.Contains("Application.OpenURL market://details?id=com.example.game", log);
		Assert.Equal(new[] { "updated" }, heard);
	}

	[Fact]
	public void MissingLocalParameterStopsTheParse()
	{
		// Renaming a required key makes the parse fail.
		var log = StartFromEdited(text => text.Replace("<key>MdotM_appid_Banners</key>", "<key>Unused</key>"), out var manager);
		Assert.Contains("Error: ERROR WHILE PARSING PLIST for android", log);
		Assert.Contains("Application.Quit", log);
		// Providers read before the failure remain (FRM), later ones (MM) are not made, and the
		// manager stays uninitialized.
		Assert.True(manager.adsProviders.ContainsKey("FRM"));
		Assert.False(manager.adsProviders.ContainsKey("MM") || manager.isInitialized);
	}

	[Fact]
	public void LeaderboardGateRefusesWhileAnythingIsShownButNotForBlockedAds()
	{
		var manager = (AndroidPluginManager)Start();
		var store = Find<AndroidIABProvider>();
		// The store's answer goes to the name given at init: renamed, the purchase stays under way until the test answers it.
		store.gameObject.name = "purchase dialog open";
		// Each case turns one state on and then off; answer is whether a leaderboard may show
		// while it is on. Only blockAllAds and the two refused requests allow it.
		var cases = new (Action<bool> set, bool answer)[] {
			(on => { if (on) manager.adShowed.Block(); else manager.adShowed.Unblock(); }, false),
			(on => manager.moreGamesShowed = on, false),
			(on => manager.blockAllAds = on, true),
			(on => { if (on) manager.ShowLeaderboards(LeaderboardTimeScope.AllTime); else manager.SendMessage("OnApplicationPause", false); }, false),
			(on => { if (on) manager.ShowPopup("Rate us", "Like it?", new[] { "Rate" }); else Find<AndroidEtceteraProvider>().SendMessage("alertButtonClicked", "Rate"); }, false),
			(on => { if (on) manager.BuyInapp("iap_no_ads"); else store.SendMessage("purchaseFailed", "com.example.game.no_ads"); }, false),
			// Requests the provider refuses (names missing from the local parameters) ask nothing, so nothing closes.
			(on => { if (on) manager.BuyInapp("iap_gold_pack"); }, true),
			(on => { if (on) manager.ShowLeaderboard("leaderboard_laps", LeaderboardTimeScope.AllTime); }, true),
		};
		foreach (var (set, answer) in cases)
		{
			set(true);
			Assert.Equal(answer, manager.IsShowingLeaderboardPossible());
			set(false);
		}
		// With every state cleared, the gate opens again.
		Assert.True(manager.IsShowingLeaderboardPossible());

		// A Kindle's store buys nothing before the item data has come.
		Device("Amazon KFTT");
		var kindle = (AmazonPluginManager)Start();
		kindle.BuyInapp("iap_level_all");
		// The Amazon store asked nothing, so the gate stays open.
		Assert.True(kindle.IsShowingLeaderboardPossible());
	}
}
