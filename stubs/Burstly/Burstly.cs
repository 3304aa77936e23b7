// Stands in for the Burstly ads SDK's Unity binding: ad placements (BurstlyAds) and the currency
// service (BurstlyCurrency). Each call logs itself; the SDK's state changes reach the callback game
// object by SendMessage("BurstlyCallback", "placement|code"), delivered by the host's part.
public static class BurstlyAds
{
	public static void setCallbackGameObjectName(string name) { SdkCall.Log("BurstlyAds.setCallbackGameObjectName", name); }
	public static void createInterstitialPlacement(string placement, string appId, string zoneId) { SdkCall.Log("BurstlyAds.createInterstitialPlacement", placement, appId, zoneId); }
	public static void createBannerPlacement(string placement, string appId, string zoneId, float x, float y, float width, float height) { SdkCall.Log("BurstlyAds.createBannerPlacement", placement, appId, zoneId, x, y, width, height); }
	public static void cacheAd(string placement) { SdkCall.Log("BurstlyAds.cacheAd", placement); }
	public static void showAd(string placement) { SdkCall.Log("BurstlyAds.showAd", placement); }
	public static void addBannerToView(string placement) { SdkCall.Log("BurstlyAds.addBannerToView", placement); }
	public static void removeBannerFromView(string placement) { SdkCall.Log("BurstlyAds.removeBannerFromView", placement); }
	public static void destroyAdPlacement(string placement) { SdkCall.Log("BurstlyAds.destroyAdPlacement", placement); }
}

public static class BurstlyCurrency
{
	public static void setCallbackGameObjectName(string name) { SdkCall.Log("BurstlyCurrency.setCallbackGameObjectName", name); }
}
