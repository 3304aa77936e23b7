// Stands in for the RevMob ads SDK's Unity binding: the session (RevMob), its banners (RevMobBanner)
// and the listener its native side calls back by SendMessage on the named game object
// (IRevMobListener). Each call logs itself; the host's part delivers the callbacks.
using System.Collections.Generic;
using UnityEngine;

public class RevMob
{
	public enum Test { DISABLED, WITH_ADS }

	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		SdkCall.Log("RevMob.Start", appIds, gameObjectName);
		return new RevMob();
	}

	public void SetTestingMode(Test mode) { SdkCall.Log("RevMob.SetTestingMode", mode); }
	public void SetTimeoutInSeconds(int seconds) { SdkCall.Log("RevMob.SetTimeoutInSeconds", seconds); }
	public void ShowFullscreen() { SdkCall.Log("RevMob.ShowFullscreen"); }
	public void ShowPopup() { SdkCall.Log("RevMob.ShowPopup"); }
	public void OpenAdLink() { SdkCall.Log("RevMob.OpenAdLink"); }

	public RevMobBanner CreateBanner(ScreenOrientation[] orientations, float x, float y, float width, float height)
	{
		SdkCall.Log("RevMob.CreateBanner", orientations, x, y, width, height);
		return new RevMobBanner();
	}
}

public class RevMobBanner
{
	public void Show() { SdkCall.Log("RevMobBanner.Show"); }
	public void Hide() { SdkCall.Log("RevMobBanner.Hide"); }
	public void Release() { SdkCall.Log("RevMobBanner.Release"); }
}

public interface IRevMobListener
{
	void AdDidReceive(string revMobAdType);
	void AdDidFail(string revMobAdType);
	void AdDisplayed(string revMobAdType);
	void UserClickedInTheAd(string revMobAdType);
	void UserClosedTheAd(string revMobAdType);
	void InstallDidReceive(string message);
	void InstallDidFail(string message);
}
