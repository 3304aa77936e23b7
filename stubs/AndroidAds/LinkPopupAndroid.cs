// Stands in for the link popup plugin on Android (a native popup that links to the store). Each
// call logs itself; its answers reach the object named at init as messages that the host's part
// sends (the messages AndroidAdsProvider takes).

public static class LinkPopupAndroid
{
	public static void init(string listener) { SdkCall.Log("LinkPopupAndroid.init", listener); }
	public static void show() { SdkCall.Log("LinkPopupAndroid.show"); }
}
