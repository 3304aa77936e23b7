// Stands in for the AppLovin SDK's Android binding. Each call logs itself; its answers reach the
// object named at init as messages that the host's part sends (the messages AndroidAdsProvider takes).

public static class AppLovinAndroid
{
	public static void init(string sdkKey, string listener) { SdkCall.Log("AppLovinAndroid.init", sdkKey, listener); }
	public static void showInterstitial() { SdkCall.Log("AppLovinAndroid.showInterstitial"); }
	public static void showBanner(string position) { SdkCall.Log("AppLovinAndroid.showBanner", position); }
	public static void hideBanner() { SdkCall.Log("AppLovinAndroid.hideBanner"); }
}
