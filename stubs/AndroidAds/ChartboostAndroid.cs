// Stands in for the Chartboost SDK's Android binding. Each call logs itself; the SDK's answers
// (ad closed, failed, clicked...) reach the object named at init as messages that the host's part
// sends (the messages AndroidAdsProvider takes).

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, string listener) { SdkCall.Log("ChartboostAndroid.init", appId, appSignature, listener); }
	public static void showInterstitial() { SdkCall.Log("ChartboostAndroid.showInterstitial"); }
	public static void showMoreApps() { SdkCall.Log("ChartboostAndroid.showMoreApps"); }
}
