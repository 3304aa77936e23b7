// Stands in for the AdBuddiz SDK's Android binding: each call logs itself.

public static class AdBuddizAndroid
{
	public static void cacheAds() { SdkCall.Log("AdBuddizAndroid.cacheAds"); }
	public static void showAd() { SdkCall.Log("AdBuddizAndroid.showAd"); }
}
