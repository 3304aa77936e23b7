// Stands in for the Everbadge SDK's Android binding. Each call logs itself; its answers reach the
// object named at init as messages that the host's part sends (the messages AndroidAdsProvider takes).

public static class EverbadgeAndroid
{
	public static void init(string appId, string listener) { SdkCall.Log("EverbadgeAndroid.init", appId, listener); }
	public static void showOffers() { SdkCall.Log("EverbadgeAndroid.showOffers"); }
}
