/*
 * Static wrapper that forwards banner-ad calls from C# to a Java plugin object on Android. init
 * must run first, because it fills the shared amazonAdsPlugin field that every other method calls
 * through. Positions and sizes cross the bridge as plain enum ordinals.
 */
using UnityEngine;

public class AmazonAds: MonoBehaviour
{
    public enum AmazonBannerPos {
		BOTTOM,
		TOP
	};

    /// <summary>
    /// The plugin receives only the ordinal, so reordering these members changes which size is
    /// requested; SIZE_320x50, for example, is sent as 1.
    /// </summary>
    public enum AmazonBannerSize {
        SIZE_300x50,
		SIZE_320x50,
		SIZE_300x250,
		SIZE_600x90,
		SIZE_728x90,
		SIZE_1024x50,
	};

    public static AndroidJavaObject amazonAdsPlugin;

    // Use this for initialization
	void Start ()
    {
	}

	/// <summary>
	/// The instance is fetched only on Android; elsewhere the field stays null and the null-guarded
	/// calls become no-ops.
	/// </summary>
	public static void init(string appKey, bool debug, bool log)
    {
		// Create amazon plugin instance
		if (Application.platform == RuntimePlatform.Android) {
            Debug.Log("AmazonAds before getting instance");
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.amazon.AmazonAdsUnityBinding.AmazonAdsUnityBinding"))
			{
				amazonAdsPlugin = jc.CallStatic<AndroidJavaObject> ("instance");
			}
		}

		// init sdk with RefID
        if (amazonAdsPlugin != null) amazonAdsPlugin.Call("init", appKey);
	}

    //For App-Building Mode
    public static void setTestingMode(bool enabled) {
        if (amazonAdsPlugin != null) amazonAdsPlugin.Call("setTestingMode", enabled);
    }

	// create banner with default arguments
	public static void createBanner ()
    {
		amazonAdsPlugin.Call ("showBanner", (int)AmazonBannerPos.BOTTOM, (int)AmazonBannerSize.SIZE_300x50);
	}
	// overload
	public static void createBanner (AmazonBannerPos position)
    {
		amazonAdsPlugin.Call ("showBanner", (int)position, (int)AmazonBannerSize.SIZE_300x50);
	}
	// overload
	public static void createBanner (AmazonBannerPos position, AmazonBannerSize size)
    {
		if (amazonAdsPlugin != null) amazonAdsPlugin.Call ("showBanner", (int)position, (int)size);
	}

    public static void hideBanner(bool shouldHide)
    {
		amazonAdsPlugin.Call ("hideBanner", shouldHide);
	}

	public static void destroyBanner()
    {
		if (amazonAdsPlugin != null) amazonAdsPlugin.Call ("destroyBanner");
	}
}
