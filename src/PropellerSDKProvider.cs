/*
 * Bridges the Propeller SDK: it launches the SDK's UI, forwards its listener callbacks as events,
 * and carries a tournament match through the game. When the SDK starts a match, its ids and an
 * active flag are written to PlayerPrefs, so Initialize can reload them after a restart.
 * LaunchPropellerAferMatch then reports the score once and clears the flag.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class PropellerSDKProvider : MonoBehaviour, IPropellerSDKListener
{
    private string matchId;
    private string tournamentId;
    private bool matchIsActive;
    
    public event AdAction FailEvent;
    public event AdAction EndGUIEvent;
    public event AdAction StartMatchEvent;
    public event AdActionInt UpdateChallengeCountEvent;
    public event AdAction FalseBackFromBackgroundEvent;
   
    private void OnFail()
    {
        if (FailEvent != null)
            FailEvent();
    }

    private void OnEndGUI()
    {
        if (EndGUIEvent != null)
            EndGUIEvent();
    }

    private void OnStartMatch()
    {
        if (StartMatchEvent != null)
            StartMatchEvent();
    }

    private void OnUpdateChallengeCount(int count)
    {
        if (UpdateChallengeCountEvent != null)
            UpdateChallengeCountEvent(count);
    }

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
    }

    private PropellerSDK propeller;
   
  
   
    public void Initialize(Transform parent)
    {
        Logger.Log("START PROPELLER INITIALiZATION");
        if (parent != null)
        {

            transform.parent = parent;
        }
      // Missing prefs give null ids and an inactive match; any nonzero stored flag counts as
      // active.
      matchId = PlayerPrefs.GetString("Propeller_matchId", null);
      tournamentId =  PlayerPrefs.GetString("Propeller_tournamentId", null);
      matchIsActive = PlayerPrefs.GetInt("Propeller_matchIsActive", 0) != 0;
    }

    public void Initialize()
    {
        Initialize(null);
    }

     public bool LaunchPropeller()
     {
         return PropellerSDK.Launch(this);
     }

     public bool LaunchPropellerAferMatch(int score)
     {
        
         // Without an active match nothing is launched, the score is dropped and false is
         // returned.
         if (matchIsActive)
         {
             Dictionary<string, string> matchInfo = new Dictionary<string, string>();
             matchInfo.Add("matchID",matchId); 
             matchInfo.Add("tournamentID" , tournamentId);
             // The score is sent as its decimal string, so 150 becomes "150".
             matchInfo.Add("score" , "" + score);
             // The flag is cleared in memory and in prefs before launching, so a second call for
             // the same match returns false even if this launch fails.
             PlayerPrefs.SetInt("Propeller_matchIsActive", 0);
             matchIsActive = false;
            return PropellerSDK.LaunchWithMatchResult(matchInfo, this);
         }
         return false;
     }

     public void GetChallengeCounts()
     {
         PropellerSDK.SyncChallengeCounts();
     }

     public void SdkSocialLogin(bool allowCache)
     {
         Debug.LogWarning("PropellerSDK SdkSocialLogin not implemented");
     }

     public void SdkSocialInvite(string subject, string longMessage, string shortMessage, string linkUrl)
     {
         Debug.LogWarning("PropellerSDK SdkSocialInvite not implemented");
     }

     public void SdkSocialShare(string subject, string longMessage, string shortMessage, string linkUrl)
     {
         Debug.LogWarning("PropellerSDK SdkSocialShare not implemented");
     }

     public void SdkCompletedWithExit()
     {
         Logger.Log("PROPELLER SDK left propeller ui");
         OnEndGUI();
     }

     public void SdkCompletedWithMatch(Dictionary<string, string> matchInfo)
     {
         Logger.Log("PROPELLER SDK Start Play match in torment");
         // Both keys must be present in matchInfo, or the indexer throws KeyNotFoundException
         // before any state changes.
         matchId = matchInfo["matchID"];
         tournamentId = matchInfo["tournamentID"];
         matchIsActive = true;
         PlayerPrefs.SetString("Propeller_matchId", matchId);
         PlayerPrefs.SetString("Propeller_tournamentId", tournamentId);
         PlayerPrefs.SetInt("Propeller_matchIsActive", 1);
         // Listeners are told only after the match is stored, so a game that starts playing on
         // this event can later report its score.
         OnStartMatch();
     }

     public void SdkFailed(string reason)
     {
         Logger.Log("PROPELLER SDK FAIL with reason: " + reason);
         OnFail();
         
     }

     public void ChallengeCountUpdated(int count)
     {
         Logger.Log("PROPELLER SDK challenge Count: " + count);
         OnUpdateChallengeCount(count);
     }
 }
