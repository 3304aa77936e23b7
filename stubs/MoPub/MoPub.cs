// Stands in for the MoPub ads SDK's iOS binding: MoPubBinding's calls, its banner sizes and places,
// and MoPubManager, whose events carry the native side's callbacks. Each call logs itself; the
// host's part raises a callback through the manager's method of the same name.
public enum MoPubBannerType { banner_320x50, leaderboard_728x90 }

public enum MoPubAdPosition { top_left, top_center, top_right, bottom_left, bottom_center, bottom_right }

public static class MoPubBinding
{
	public static void createBanner(MoPubBannerType type, MoPubAdPosition position, string adUnitId) { SdkCall.Log("MoPubBinding.createBanner", type, position, adUnitId); }
	public static void destroyBanner() { SdkCall.Log("MoPubBinding.destroyBanner"); }
	public static void requestInterstitialAd(string adUnitId, string keywords) { SdkCall.Log("MoPubBinding.requestInterstitialAd", adUnitId, keywords); }
	public static void showInterstitialAd(string adUnitId) { SdkCall.Log("MoPubBinding.showInterstitialAd", adUnitId); }
}

public static class MoPubManager
{
	public static event System.Action<string> adViewDidFailToLoadAdEvent;
	public static event System.Action<string> interstitialDidLoadAdEvent;
	public static event System.Action<string> interstitialDidFailToLoadAdEvent;
	public static event System.Action<string> interstitialDidDismissEvent;

	public static void adViewDidFailToLoadAd(string error) { if (adViewDidFailToLoadAdEvent != null) adViewDidFailToLoadAdEvent(error); }
	public static void interstitialDidLoadAd(string adUnitId) { if (interstitialDidLoadAdEvent != null) interstitialDidLoadAdEvent(adUnitId); }
	public static void interstitialDidFailToLoadAd(string adUnitId) { if (interstitialDidFailToLoadAdEvent != null) interstitialDidFailToLoadAdEvent(adUnitId); }
	public static void interstitialDidDismiss(string adUnitId) { if (interstitialDidDismissEvent != null) interstitialDidDismissEvent(adUnitId); }
}
