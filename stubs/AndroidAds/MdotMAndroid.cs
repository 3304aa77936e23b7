// Stands in for the MdotM SDK's Android binding. Each call logs itself; its answers reach the object
// named at init as messages that the host's part sends (the messages AndroidAdsProvider takes).

public static class MdotMAndroid
{
	public static void init(string listener) { SdkCall.Log("MdotMAndroid.init", listener); }
	public static void showBanner(string appId, string position) { SdkCall.Log("MdotMAndroid.showBanner", appId, position); }
	public static void hideBanner() { SdkCall.Log("MdotMAndroid.hideBanner"); }
	public static void showInterstitial(string appId) { SdkCall.Log("MdotMAndroid.showInterstitial", appId); }
}
