/*
 * Runs PluginManager in its editor setup and checks banners, full-screen ads, more-games, popups,
 * prompts, store calls and config parsing through its static events and the editor manager's
 * fields. Start creates the PluginManager object, runs two frames, and finds the
 * EditorPluginManager in the scene. Press sets GUI.pressedButton and runs a frame so that button
 * is clicked, and GUI.drawn lists what is on screen. Handlers go on PluginManager's static events
 * before Start and come off afterwards, so later tests don't receive them. heard collects what
 * they get.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The plugin manager as the editor runs it, from the scene's PluginManager object.</summary>
public class PluginManagerTests
{
	/// <summary>
	/// Shared banner parameters: bottom centre.
	/// </summary>
	static readonly BannerParameters Bottom = new BannerParameters { position = BannerPosition.bottom_center };
	readonly List<string> heard = new List<string>();

	public PluginManagerTests()
	{
		Scene.New();
		// Version 1.0 is the default; the update-popup theory overrides it.
		Application.version = "1.0";
	}

	/// <summary>The scene's PluginManager, started, with its editor manager running.</summary>
	EditorPluginManager Start()
	{
		new GameObject("PluginManager", typeof(PluginManager));
		Host.Frame(2);
		return (EditorPluginManager)UnityEngine.Object.FindObjectOfType(typeof(EditorPluginManager));
	}

	void Press(string button)
	{
		GUI.pressedButton = button;
		Host.Frame();
	}

	[Fact]
	public void EditorManagerStartsFromItsConfigAndTheReadyEventFires()
	{
		bool ready = false;
		AdAction onReady = () => ready = true;
		PluginManager.PluginManagerIsReadyEvent += onReady;
		var manager = Start();
		PluginManager.PluginManagerIsReadyEvent -= onReady;

		Assert.True(ready);
		Assert.True(manager.isInitialized && manager.isXMLReaded && Logger.DEBUG);
		// An unknown remote key gives an empty string, an unknown local key gives null, and
		// GetLocalParameterKey maps a value back to its key.
		Assert.Equal("2", PluginManager.GetRemoteParameter("PROMPT_POPUP_COUNT"));
		Assert.Equal("", PluginManager.GetRemoteParameter("NO_SUCH_KEY"));
		Assert.Equal("TEST_INAPP", PluginManager.GetLocalParameterKey(PluginManager.GetLocalParameter("TEST_INAPP")));
		Assert.Null(PluginManager.GetLocalParameter("NO_SUCH_KEY"));
	}

	[Fact]
	public void BannerShowsThroughTheFirstTagThatTakesItAndHides()
	{
		var manager = Start();
		manager.ShowBanner(Bottom);
		Host.Frame();
		// With every tag enabled, the banner is drawn as "AM banner".
		Assert.Equal(new[] { "AM banner" }, GUI.drawn);

		manager.HideBanner();
		Host.Frame();
		Assert.False(manager.bannerShowed);
		Assert.Empty(GUI.drawn);
		// RM, next in the sequence, refuses: the walk falls back to MP.
		manager.adsProviders["RM"].IsProviderEnable = false;
		manager.ShowBanner(Bottom);
		Host.Frame();
		Assert.Equal(new[] { "MP banner" }, GUI.drawn);
	}

	[Fact]
	public void BannerIsRefusedWhileAnyGateIsClosed()
	{
		var manager = Start();
		manager.ShowBanner(Bottom);
		// Asking twice while the banner shows still draws only one banner.
		manager.ShowBanner(Bottom);
		Host.Frame();
		Assert.Equal(new[] { "AM banner" }, GUI.drawn);
		manager.HideBanner();

		// Each gate, closed on its own, must refuse the banner; each is reopened before the next,
		// so the final ShowBanner succeeds.
		var gates = new Action<bool>[] {
			on => { if (on) manager.adShowed.Block(); else manager.adShowed.Unblock(); },
			on => manager.moreGamesShowed = on,
			on => { if (on) manager.BlockAllAds(); else manager.UnlockAllAds(); },
		};
		foreach (var gate in gates)
		{
			gate(true);
			manager.ShowBanner(Bottom);
			Assert.False(manager.bannerShowed);
			gate(false);
		}
		manager.ShowBanner(Bottom);
		Assert.True(manager.bannerShowed);
	}

	[Fact]
	public void AdShowsBlocksTheNextAndItsEndFreesTheManager()
	{
		int ended = 0;
		AdAction onEnd = () => ended++;
		PluginManager.EndOfAdEvent += onEnd;
		var manager = Start();
		manager.ShowBanner(Bottom);

		Assert.True(manager.ShowAd());
		// A second ad while the first is up is refused.
		Assert.False(manager.ShowAd());
		Host.Frame();
		Assert.Equal(new[] { "CB ad", "Close" }, GUI.drawn);
		// Closing fires EndOfAdEvent once, unblocks adShowed and brings back the banner that was
		// hidden for the ad.
		Press("Close");
		PluginManager.EndOfAdEvent -= onEnd;

		Assert.Equal(1, ended);
		Assert.False(manager.adShowed.IsBlocked);
		Assert.True(manager.bannerShowed);
		Assert.True(manager.ShowAd());
		Press("Close");

		Assert.True(manager.ShowMoreGames());
		// While more games shows, ads are refused and the banner is hidden, until it is closed.
		Assert.False(manager.ShowAd() || manager.bannerShowed);
		Host.Frame();
		Assert.Contains("RM more games", GUI.drawn);
		Press("Close");
		Assert.False(manager.moreGamesShowed);
		Assert.True(manager.bannerShowed);
	}

	[Fact]
	public void BannerHiddenForAnAdComesBackWhenNoNetworkShowsOne()
	{
		var manager = Start();
		manager.ShowBanner(Bottom);
		manager.adsProviders["CB"].IsProviderEnable = false;
		manager.adsProviders["RM"].IsProviderEnable = false;
		// With CB and RM disabled no ad shows, and the banner stays up.
		Assert.False(manager.ShowAd());
		Assert.True(manager.bannerShowed);
	}

	[Fact]
	public void PopupClickAndPromptFieldsReachPluginManagersEvents()
	{
		PluginManager.PopupButtonClickEvent += heard.Add;
		AdActionTwoStrings onPrompt = (a, b) => heard.Add(a + "+" + b);
		PluginManager.PromptWithTwoFieldFinishedEvent += onPrompt;
		var manager = Start();

		PluginManager.ShowPopup("Rate us", "Like it?", new[] { "Later", "Rate" });
		Press("Rate");
		// The two queued strings fill the prompt's two fields in order, and OK delivers them as
		// one two-string event.
		manager.ShowPrompt("Login", "Your name and team", new[] { "name", "team" }, false);
		GUI.typedText.Enqueue("Ann");
		GUI.typedText.Enqueue("Reds");
		Press("OK");
		Host.Frame();
		PluginManager.PopupButtonClickEvent -= heard.Add;
		PluginManager.PromptWithTwoFieldFinishedEvent -= onPrompt;

		Assert.Equal(new[] { "Rate", "Ann+Reds" }, heard);
		// The extra frame after OK leaves nothing drawn.
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void EditorStoreKeepsPurchasesAndLeaderboardAnswersRank100()
	{
		AdActionString onBought = key => heard.Add("bought " + key);
		AdActionString onRank = rank => heard.Add("rank " + rank);
		AdAction onRestored = () => heard.Add("restored");
		PluginManager.PurchaseSucesfullEvent += onBought;
		PluginManager.GetWorldRankSucesfullEvent += onRank;
		PluginManager.RestoreInappsSuccessfullEvent += onRestored;
		var manager = Start();
		// In the editor a purchase succeeds at once and is remembered, and a world rank request
		// answers 100.
		manager.BuyInapp("unlock_all");
		manager.GetWorldRank("best_times");
		manager.RestoreInapps();
		PluginManager.PurchaseSucesfullEvent -= onBought;
		PluginManager.GetWorldRankSucesfullEvent -= onRank;
		PluginManager.RestoreInappsSuccessfullEvent -= onRestored;

		Assert.Equal(new[] { "bought unlock_all", "rank 100", "restored" }, heard);
		Assert.True(manager.IsInappBought("unlock_all"));
		Assert.False(manager.IsInappBought("coins"));
	}

	[Theory]
	[InlineData("1.0", true)]
	[InlineData("1.0.9", true)]
	[InlineData("1.1.0", false)]
	[InlineData("1.10", false)]
	public void NewerStoreVersionAsksForTheUpdatePopup(string appVersion, bool asked)
	{
		// 1.0 and 1.0.9 get the popup while 1.1.0 and 1.10 do not, so parts are compared as whole
		// numbers against a store version above 1.0.9.
		Application.version = appVersion;
		AdAction onUpdate = () => heard.Add("update");
		PluginManager.UpdatePopupFinnishedEvent += onUpdate;
		Start();
		PluginManager.UpdatePopupFinnishedEvent -= onUpdate;
		Assert.Equal(asked, heard.Count == 1);
	}

	[Fact]
	public void PromoPromptKeepsItsIntervalAndCountAndOpensTheUrl()
	{
		Start();
		var prompt = new GameObject("ValvitixPrompt").AddComponent<ValvitixPrompt>();
		prompt.Initialize();
		// shown() requests the prompt, reports whether it was drawn, and dismisses it with "No,
		// thanks".
		Func<bool> shown = () => { prompt.ShowValvitixPrompt(false); Host.Frame(); bool on = GUI.drawn.Contains("New game!"); if (on) Press("No, thanks"); return on; };
		// Backdates the stored last-prompt time by four days.
		Action daysAgo = () => PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.AddDays(-4).ToString("o"));

		// The prompt is shown, refused right after, shown again once the interval has passed, then
		// refused despite the interval because its count is used up after two.
		Assert.True(shown());
		Assert.False(shown());
		daysAgo();
		Assert.True(shown());
		daysAgo();
		Assert.False(shown());

		// Passing true forces the prompt; its accept button opens the game's page, which is read
		// from the log.
		prompt.ShowValvitixPrompt(true);
		Host.Frame();
		Assert.Contains("Application.OpenURL https://example.com/new-game", Scene.Logged(() => Press("Get it now!")));
	}

	[Fact]
	public void FastRevmobShowsTheScenesRevmobAdWithTouchesOffUntilItEnds()
	{
		// The iOS platform selects the iOS providers.
		Application.platform = RuntimePlatform.IPhonePlayer;
		var revmob = new GameObject("RevMob", typeof(IOSRevmobProvider)).GetComponent<IOSRevmobProvider>();
		revmob.Initialize(new[] { "revmob-id" });
		var fast = new GameObject("FastRevMob", typeof(PluginManagerSpace.IOSFastRevmobProvider)).GetComponent<PluginManagerSpace.IOSFastRevmobProvider>();
		fast.DisableAllTouchesEvent += () => heard.Add("touches off");
		fast.EnableAllTouchesEvent += () => heard.Add("touches on");
		fast.EndOfAdEvent += () => heard.Add("end");
		// The fast provider gets no ids and shows the ad through the scene's IOSRevmobProvider
		// object.
		fast.Initialize(null);

		Assert.True(fast.ShowAd());
		Assert.Equal(new[] { "touches off" }, heard);
		// The close message to that object turns touches back on and then ends the ad, in that
		// order.
		revmob.gameObject.SendMessage("UserClosedTheAd", "Fullscreen");
		Assert.Equal(new[] { "touches off", "touches on", "end" }, heard);
	}

	[Fact]
	public void ConfigRulesRefuseBadValuesAndMissingKeys()
	{
		// "yes" is not a boolean and "1,5h" is not a float, so both parses fail, and a missing key
		// fails as well.
		var plist = PlistSimpleReader.LoadPlist("<plist><dict><key>debug</key><string>yes</string><key>hours</key><string>1,5h</string></dict></plist>");
		bool flag;
		float hours;
		string url;
		Assert.False(PlatformPluginManager.TryParseBool(plist, "debug", out flag));
		Assert.False(PlatformPluginManager.TryParseFloat(plist, "hours", out hours));
		Assert.False(PlatformPluginManager.TryGetString(plist, "xmlUrl", out url));
		Assert.Equal(new[] { 1, 2, 10 }, PlatformPluginManager.ParseVersion("1.2.10"));
		// A non-numeric part parses as 0.
		Assert.Equal(new[] { 2, 0 }, PlatformPluginManager.ParseVersion("2.x"));
	}

	[Fact]
	public void ConfigWithoutXmlUrlLogsAnErrorAndStartsWithNoRemoteParameters()
	{
		var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(dir, "Editor/PluginManager/Editor"));
		// This config has no xmlUrl key.
		File.WriteAllText(Path.Combine(dir, "Editor/PluginManager/Editor/editorConfig.xml"),
			"<plist><dict><key>debug</key><true/><key>isLandscape</key><true/><key>xmlUpdateInterval_hours</key><real>24</real></dict></plist>");
		Application.dataPath = dir;
		EditorPluginManager manager = null;
		var log = Scene.Logged(() => manager = Start());
		Directory.Delete(dir, true);

		Assert.Contains("Error: ERROR WHILE PARSING PLIST", log);
		Assert.True(manager.isInitialized);
		Assert.Equal("", PluginManager.GetRemoteParameter("BANNER_SEQUENCE"));
		manager.ShowBanner(Bottom);
		// With no remote banner sequence, no banner shows.
		Assert.False(manager.bannerShowed);
	}
}
