// Stands in for the AdBuddiz SDK's Android binding. Each call logs itself; the SDK's answers (ad
// closed, failed) reach the object named at init as messages that the host's part sends (the
// messages AndroidAdsProvider takes).

public static class AdBuddizAndroid
{
	public static void init(string listener) { SdkCall.Log("AdBuddizAndroid.init", listener); }
	public static void cacheAds() { SdkCall.Log("AdBuddizAndroid.cacheAds"); }
	public static void showAd() { SdkCall.Log("AdBuddizAndroid.showAd"); }
}
