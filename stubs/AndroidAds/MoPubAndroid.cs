// Stands in for the MoPub SDK's Android binding. Each call logs itself; its answers reach the object
// named at init as messages that the host's part sends (the messages AndroidAdsProvider takes).

public static class MoPubAndroid
{
	public static void init(string listener) { SdkCall.Log("MoPubAndroid.init", listener); }
	public static void createBanner(string adUnitId, string position) { SdkCall.Log("MoPubAndroid.createBanner", adUnitId, position); }
	public static void destroyBanner() { SdkCall.Log("MoPubAndroid.destroyBanner"); }
	public static void requestInterstitial(string adUnitId) { SdkCall.Log("MoPubAndroid.requestInterstitial", adUnitId); }
	public static void showInterstitial() { SdkCall.Log("MoPubAndroid.showInterstitial"); }
}
