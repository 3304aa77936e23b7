// Stands in for the Flurry analytics SDK's Android binding: the call logs itself.

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey) { SdkCall.Log("FlurryAndroid.onStartSession", apiKey); }
}
