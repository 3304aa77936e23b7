using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The ad network adapters, each on its own game object, through their SDK stand-ins.</summary>
public class AdapterTests : IDisposable
{
	readonly TextWriter stdout = Console.Out;
	/// <summary>
	/// Collects everything written to the console once the constructor redirects it; Logged
	/// searches it.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// Kept so a test can set an entry, as the orientation theory does, before it makes the adapter
	/// that reads it.
	/// </summary>
	readonly Dictionary<string, string> local;
	/// <summary>
	/// Counts of each adapter event, raised by the handlers Make attaches.
	/// </summary>
	int fails, ends, moreGames, notShown, hides;

	public AdapterTests()
	{
		Scene.New();
		local = LocalParameters();
		// Redirected only after the manager has started, so the capture holds what the tests' own
		// calls write.
		Console.SetOut(log);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.width = 640;
		Screen.height = 1136;
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		// Screen's size is static and outlives the test, so it is put back to 1024 by 768.
		Screen.width = 1024;
		Screen.height = 768;
	}

	/// <summary>The scene's plugin manager, started in the editor: the adapters read its local parameters.</summary>
	internal static Dictionary<string, string> LocalParameters()
	{
		new GameObject("PluginManager", typeof(PluginManager));
		// Two frames let the manager start before its platform manager is looked up.
		Host.Frame(2);
		return ((PlatformPluginManager)UnityEngine.Object.FindObjectOfType(typeof(PlatformPluginManager))).localParameters;
	}

	T Make<T>(params string[] ids) where T : MonoBehaviour, IAdsProvider
	{
		var p = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
		// Handlers go on before Initialize, so an event raised while initializing is already
		// counted.
		p.AdFailEvent += () => fails++;
		p.EndOfAdEvent += () => ends++;
		p.EndOfMoreGamesEvent += () => moreGames++;
		p.BannerIsNotShownEvent += () => notShown++;
		p.BannerHideEvent += () => hides++;
		p.Initialize(ids);
		return p;
	}

	/// <summary>
	/// The text must be followed by a line break, so it has to end a logged line:
	/// "RevMob.ShowFullscreen()" matches that whole line, while "RevMob.ShowFullscreen" would not.
	/// </summary>
	bool Logged(string line) { return log.ToString().Contains(line + Environment.NewLine); }

	[Fact]
	public void IosRevmobShowsAdsAndBannersAndHearsFailures()
	{
		var p = Make<IOSRevmobProvider>("app");
		Assert.True(p.ShowAd());
		// The SDK's failure callback for the fullscreen ad counts as a failure and clears
		// IsAdShowed.
		p.SendMessage("AdDidFail", "Fullscreen");
		Assert.True(Logged("RevMob.ShowFullscreen()") && fails == 1 && !p.IsAdShowed);
		Assert.True(Make<IOSSmallRevmobProvider>().ShowAd());
		Assert.True(Logged("RevMob.ShowPopup()"));
		Assert.True(p.ShowBanner(BannerPosition.bottom_center, new Vector2(640, 100), false));
		p.SendMessage("AdDidFail", "Banner");
		Assert.True(Logged("RevMobBanner.Show()") && notShown == 1);
		// Displayed while still wanted, the banner stays up and nothing is hidden.
		p.SendMessage("AdDisplayed", "Banner");
		Assert.True(hides == 0 && p.IsBannerShowed);
		p.HideBanner();
		Assert.True(Logged("RevMobBanner.Release()") && hides == 1 && !p.IsBannerShowed);
		// A banner hidden before the SDK displays it is hidden as it arrives.
		p.ShowBanner(BannerPosition.bottom_center);
		p.HideBanner();
		p.SendMessage("AdDisplayed", "Banner");
		// Three hides: one from the first HideBanner, one from the second, and one as the late
		// banner is hidden on arrival.
		Assert.True(hides == 3 && !p.IsBannerShowed);
	}

	[Fact]
	public void AndroidRevmobShowsFullscreenAndMoreGames()
	{
		var p = Make<AndroidRevmobProvider>("app");
		p.ShowAd();
		p.SendMessage("UserClosedTheAd", "Fullscreen");
		Assert.True(Logged("RevMob.ShowFullscreen()") && ends == 1 && !p.IsAdShowed);
		p.ShowMoreGames();
		// More games only opens a link and ends at once, so its event comes with no callback sent.
		Assert.True(Logged("RevMob.OpenAdLink()") && moreGames == 1);
		Assert.False(p.ShowBanner(BannerPosition.bottom_center));
	}

	[Fact]
	public void BurstlyHearsItsCallbacks()
	{
		// The ids are the app, the banner zone and the interstitial zone, in that order.
		var p = Make<BurstlyProvider>("app", "bannerZone", "adZone");
		p.ShowAd();
		p.SendMessage("BurstlyCallback", "Interestitial|1");
		// Code 1 leaves the ad open; code 4 below ends it.
		Assert.Equal(0, ends);
		p.SendMessage("BurstlyCallback", "Interestitial|4");
		Assert.True(Logged("BurstlyAds.showAd(Interestitial)") && ends == 1 && !p.IsAdShowed);
		p.ShowAd();
		// After code 16 the same ad still ends on code 4.
		p.SendMessage("BurstlyCallback", "Interestitial|16");
		p.SendMessage("BurstlyCallback", "Interestitial|4");
		Assert.Equal(2, ends);
		p.ShowBanner(BannerPosition.bottom_center);
		// 518 equals 1136 / 2 − 50, a 50-high banner at the foot of half the screen's pixel
		// height.
		Assert.True(Logged("BurstlyAds.createBannerPlacement(Banner, app, bannerZone, 0, 518, 320, 50)") && p.IsBannerShowed);
		p.SendMessage("BurstlyCallback", "Banner|64");
		Assert.Equal(1, notShown);
		p.HideBanner();
		Assert.True(Logged("BurstlyAds.destroyAdPlacement(Banner)") && hides == 1);
	}

	[Fact]
	public void AdMobBannerFailureReachesTheManager()
	{
		Application.platform = RuntimePlatform.Android;
		var p = Make<AndroidAdMobProvider>("publisher");
		// With the suggested size and the flag set, AdMob refuses; without them it creates a
		// top-right banner.
		Assert.False(p.ShowBanner(BannerPosition.up_right, new Vector2(640, 100), true));
		p.ShowBanner(BannerPosition.up_right);
		Assert.True(Logged("AdMobAndroid.createBanner(Banner, TopRight)"));
		// The failure arrives through the SDK manager's static handler, not through a message to
		// the adapter.
		AdMobAndroidManager.failedToReceiveAd("no fill");
		Assert.True(notShown == 1 && !p.IsBannerShowed);
		new GameObject("TapjoyProvider", typeof(AndroidTapjoyProvider)).GetComponent<AndroidTapjoyProvider>().Initialize(new[] { "tj", "secret" });
		Assert.True(Logged("TapjoyPluginAndroid.RequestTapjoyConnect(tj, secret)"));
	}

	[Fact]
	public void AmazonAdsBannerThroughTheJavaBinding()
	{
		// Off Android there is no Java binding: the provider starts and shows nothing.
		AmazonAds.amazonAdsPlugin = null;
		var editor = new GameObject("AmazonAdsProvider", typeof(AmazonAdsProvider)).GetComponent<AmazonAdsProvider>();
		editor.Initialize(new[] { "key" });
		editor.ShowBanner(BannerPosition.up_center);
		Application.platform = RuntimePlatform.Android;
		var p = Make<AmazonAdsProvider>("key");
		p.ShowBanner(BannerPosition.up_center);
		Assert.True(Logged("com.amazon.AmazonAdsUnityBinding.AmazonAdsUnityBinding.showBanner(1, 1)"));
		((AmazonAdsManager)UnityEngine.Object.FindObjectOfType(typeof(AmazonAdsManager))).onAdFailedToLoad("no fill");
		// The load failure reached the adapter through the Amazon manager found in the scene;
		// hiding then destroys the banner.
		p.HideBanner();
		Assert.True(notShown == 1 && hides == 1 && Logged("com.amazon.AmazonAdsUnityBinding.AmazonAdsUnityBinding.destroyBanner()"));
	}

	[Fact]
	public void MoPubShowsALoadedInterstitialAndHearsItsEnd()
	{
		var p = Make<IOSMoPubProvider>("bannerUnit", "adUnit");
		p.ShowAd();
		// The interstitial is shown once the SDK reports it loaded, and its dismissal ends the ad.
		MoPubManager.interstitialDidLoadAd("adUnit");
		MoPubManager.interstitialDidDismiss("adUnit");
		Assert.True(Logged("MoPubBinding.showInterstitialAd(adUnit)") && ends == 1 && !p.IsAdShowed);
		p.ShowBanner(BannerPosition.bottom_center);
		MoPubManager.adViewDidFailToLoadAd("no fill");
		p.HideBanner();
		Assert.True(notShown == 1 && hides == 1 && !p.IsBannerShowed);
	}

	[Fact]
	public void PlayHavenRequestsContentAndHearsItsEnd()
	{
		var p = Make<IOSPlayHavenProvider>("token", "secret");
		var manager = p.GetComponent<PlayHavenManager>();
		p.ShowAd();
		manager.contentDismissed("interstitial");
		p.ShowMoreGames();
		manager.contentDismissed("more_games");
		p.ShowAd();
		manager.contentFailed("interstitial", "offline");
		Assert.True(Logged("PlayHavenContentRequester.Request(more_games)") && ends == 1 && moreGames == 1 && fails == 1 && !p.IsAdShowed);
		Assert.False(p.ShowBanner(BannerPosition.bottom_center));
	}

	[Fact]
	public void EmptyAndIAdProvidersEndOnTheirOwnOrByTheHost()
	{
		var p = Make<EmptyAdProvider>();
		p.ShowAd();
		Assert.True(p.IsAdShowed && !p.ShowMoreGames());
		// No callback is sent: the empty adapter ends its ad by itself within these frames.
		Host.Frame(20);
		var iAd = Make<IOSiAdProvider>();
		iAd.ShowBanner(BannerPosition.up_left);
		iAd.SendMessage("ShowBannerFail", "no fill");
		Assert.True(ends == 1 && !p.IsAdShowed && notShown == 1);
	}

	/// <summary>
	/// In the expected arguments, 296 = 2048 / 2 − 728, 270 = 640 / 2 − 50 and 518 = 1136 / 2 − 50,
	/// but 380 = 480 − 100 on the 480 by 320 screen. The suggested 640 by 100 size is kept there
	/// yet becomes 320 by 50 on the 640 by 1136 screen.
	/// </summary>
	[Theory]
	[InlineData(2048, 1536, "true", BannerPosition.up_right, false, "[LandscapeLeft, LandscapeLeft, LandscapeRight], 296, 0.1, 728, 90")]
	[InlineData(960, 640, "true", BannerPosition.bottom_left, false, "[LandscapeLeft, LandscapeLeft, LandscapeRight], 0.1, 270, 320, 50")]
	[InlineData(480, 320, "false", BannerPosition.bottom_left, true, "[Portrait, PortraitUpsideDown], 0.1, 380, 640, 100")]
	[InlineData(640, 1136, "false", BannerPosition.bottom_right, true, "[Portrait, PortraitUpsideDown], 0.1, 518, 320, 50")]
	public void RevmobBannerPlaceFollowsDeviceAndOrientation(int width, int height, string landscape, BannerPosition position, bool suggestSize, string args)
	{
		Screen.width = width;
		Screen.height = height;
		local["isLandscape"] = landscape;
		var p = Make<IOSRevmobProvider>("app");
		if (suggestSize) p.ShowBanner(position, new Vector2(640, 100), false);
		else p.ShowBanner(position);
		Assert.True(Logged("RevMob.CreateBanner(" + args + ")"));
	}

	/// <summary>
	/// The 728 by 90 size is chosen for both the 1024-wide landscape and the 1536-wide portrait
	/// screen; 640 by 960 gets 320 by 50.
	/// </summary>
	[Theory]
	[InlineData(1024, 768, "leaderboard_728x90")]
	[InlineData(1536, 2048, "leaderboard_728x90")]
	[InlineData(640, 960, "banner_320x50")]
	public void MoPubBannerSizeFollowsTheScreen(int width, int height, string size)
	{
		Screen.width = width;
		Screen.height = height;
		Make<IOSMoPubProvider>("bannerUnit", "adUnit").ShowBanner(BannerPosition.up_center);
		Assert.True(Logged("MoPubBinding.createBanner(" + size + ", top_center, bannerUnit)"));
	}
}
