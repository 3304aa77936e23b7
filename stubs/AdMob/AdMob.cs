// Stands in for the AdMob ads SDK's Android binding: AdMobAndroid's calls, its banner sizes and
// places, and AdMobAndroidManager, whose events carry the native side's callbacks. Each call logs
// itself; the host's part raises a callback through the manager's method of the same name.
public enum AdMobAndroidAd { Banner }

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

public static class AdMobAndroid
{
	public static void init(string publisherId) { SdkCall.Log("AdMobAndroid.init", publisherId); }
	public static void setTestDevices(string[] devices) { SdkCall.Log("AdMobAndroid.setTestDevices", (object)devices); }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { SdkCall.Log("AdMobAndroid.createBanner", type, placement); }
	public static void destroyBanner() { SdkCall.Log("AdMobAndroid.destroyBanner"); }
}

public static class AdMobAndroidManager
{
	public static event System.Action<string> failedToReceiveAdEvent;

	public static void failedToReceiveAd(string error) { if (failedToReceiveAdEvent != null) failedToReceiveAdEvent(error); }
}
