// Stands in for the Tapjoy SDK's Android binding. Each call logs itself.
public static class TapjoyPluginAndroid
{
	public static void EnableLogging(bool enable) { SdkCall.Log("TapjoyPluginAndroid.EnableLogging", enable); }
	public static void RequestTapjoyConnect(string appId, string secretKey) { SdkCall.Log("TapjoyPluginAndroid.RequestTapjoyConnect", appId, secretKey); }
}
