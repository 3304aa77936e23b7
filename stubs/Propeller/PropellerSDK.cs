// Stands in for the Propeller tournaments SDK's Unity binding (a component, reached through its
// static calls): launching its interface, with or without a match result, and the listener it calls
// back. Each call logs itself and reports the launch as made; the listener's callbacks are delivered
// by the host's part.
using System.Collections.Generic;
using UnityEngine;

public class PropellerSDK : MonoBehaviour
{
	public static bool Launch(IPropellerSDKListener listener) { SdkCall.Log("PropellerSDK.Launch", listener); return true; }
	public static bool LaunchWithMatchResult(Dictionary<string, string> matchResult, IPropellerSDKListener listener) { SdkCall.Log("PropellerSDK.LaunchWithMatchResult", matchResult, listener); return true; }
	public static void SyncChallengeCounts() { SdkCall.Log("PropellerSDK.SyncChallengeCounts"); }
}

public interface IPropellerSDKListener
{
	void SdkCompletedWithExit();
	void SdkCompletedWithMatch(Dictionary<string, string> matchInfo);
	void SdkFailed(string reason);
	void SdkSocialLogin(bool allowCache);
	void SdkSocialInvite(string subject, string longMessage, string shortMessage, string linkUrl);
	void SdkSocialShare(string subject, string longMessage, string shortMessage, string linkUrl);
	void ChallengeCountUpdated(int count);
}
