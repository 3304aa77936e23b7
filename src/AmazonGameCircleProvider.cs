/*
 * Wraps the GameCircle client for leaderboards and achievements. Initialize creates a manager
 * GameObject, starts the client and waits for its asynchronous ready event. Only then are the
 * score and achievement-list callbacks subscribed and the unlocked achievements requested.
 * Game-side ids are translated to service ids through PluginManager local parameters, while
 * completeAchievements holds game-side keys so that repeat reports can be skipped. Calls made
 * before the service is ready mostly log and call AGSClient.Init again instead of queuing the
 * request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AmazonGameCircleProvider : MonoBehaviour
{
    #region GameCenterEvents
    public event AdActionString GetWorldRankSucesfullEvent;
    public event AdAction GetWorldRankFailEvent;
    public event AdAction FalseBackFromBackgroundEvent;
    #endregion

    bool loginInProgress = false;

    bool isReadyGC = false;

    /// <summary>
    /// Holds game-side keys, not service ids: the list callback maps ids back through
    /// GetLocalParameterKey, and ReportAchievement stores the key it was given. It stays null until
    /// Initialize or the first list callback creates it.
    /// </summary>
    HashSet<string> completeAchievements;

    #region InsideEvents

    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }

    protected void OnGetWorldRankSucesfull(string score)
    {
        if (GetWorldRankSucesfullEvent != null)
        {
            GetWorldRankSucesfullEvent(score);
        }
    }

    protected void OnGetWorldRankFail()
    {
        if (GetWorldRankFailEvent != null)
        {
            GetWorldRankFailEvent();
        }
    }

    #endregion

    #region CallBackMethods

    /// <summary>
    /// Callback for the achievement request sent once the service is ready; it records only
    /// unlocked entries. Entries are added to the existing set without clearing it first.
    /// </summary>
    void GetAchievementList(List<AGSAchievement> achievementList)
    {
        if (completeAchievements == null)
        {
            completeAchievements = new HashSet<string>();
        }

        Logger.Log("GET ACHIEVEMENTS LIST");

        for (int i = 0; i != achievementList.Count; i++)
        {
            if (achievementList[i].isUnlocked)
            {
                completeAchievements.Add(PluginManager.GetLocalParameterKey(achievementList[i].id));
            }
        }
    }

    #endregion

    #region OutsideMethod
    /// <summary>
    /// Expects the game-side key, the same one passed to ReportAchievement, not the service id.
    /// </summary>
    public bool IsAchievementReached(string achievementId)
    {

        if (completeAchievements == null)
        {
            return false;
        }

        if (completeAchievements.Contains(achievementId))
        {
            return true;
        }

        return false;
    }

    void ResetAchievementsCompleted()
    {
        if (completeAchievements == null)
        {
            completeAchievements = new HashSet<string>();
        }

        completeAchievements.Clear();
    }
    #endregion

    #region InsideMethods

    #region LeaderBoard
    /// <summary>
    /// Only the rank is forwarded, as a decimal string, so rank 7 arrives as "7"; leaderboardId and
    /// score are dropped.
    /// </summary>
    void RecivedWorldRank(string leaderboardId, int rank, long score)
    {
        Debug.Log("RecivedWorldRank");
        OnGetWorldRankSucesfull(rank + string.Empty);
    }

    void FailToReciveWorldRank(string leaderboardId, string error)
    {
        Debug.Log("FailToReciveWorldRank");
        OnGetWorldRankFail();
    }
    #endregion
    #endregion

    #region Initialization
    public void Initialize(Transform parent)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        if (completeAchievements == null)
        {
            completeAchievements = new HashSet<string>();
        }

        loginInProgress = false;
        
        Logger.Log("Initializing GameCircle");
        new GameObject("GameCircleManager", typeof(GameCircleManager));

        //needed - do not remove
        AGSClient.Init(true, true, false);

        // listen for events: asynchronous callbacks for service initialization
        AGSClient.ServiceReadyEvent += serviceReadyHandler;
        AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
    }

    /// <summary>
    /// Only clears the flag and starts no retry; readiness comes back through a later
    /// AGSClient.Init call elsewhere in this class.
    /// </summary>
    void serviceNotReadyHandler(string error)
    {
        Logger.Log("Service is not ready");
        isReadyGC = false;
    }

    /// <summary>
    /// Subscriptions happen here rather than in Initialize, so every ready event adds them again.
    /// The reply to the achievement request fills completeAchievements.
    /// </summary>
    void serviceReadyHandler()
    {
        Logger.Log("Service is ready ");
        isReadyGC = true;

        AGSLeaderboardsClient.RequestLocalPlayerScoreFailedEvent += FailToReciveWorldRank;
        AGSLeaderboardsClient.RequestLocalPlayerScoreSucceededEvent += RecivedWorldRank;
        AGSAchievementsClient.RequestAchievementsCompletedEvent += GetAchievementList;
        AGSAchievementsClient.RequestAchievements();

        
    }


    public void Initialize()
    {
        Initialize(null);
    }
    #endregion

    #region IGameCenterProviderMethods
	/// <summary>
	/// Both parameters are ignored, because the overlay lists all leaderboards. Nothing happens if
	/// the service isn't ready.
	/// </summary>
	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {
		if(AGSClient.IsServiceReady()) {
			AGSLeaderboardsClient.ShowLeaderboardsOverlay();
		}
	}

	#region LeaderBoard

	/// <summary>
	/// The score is submitted only when the id maps to a service leaderboard and the client is
	/// ready; otherwise it is dropped and not resent after re-initialization.
	/// </summary>
	public void ReportScore (int score, string leaderboardId)
	{
		string leaderboard;

        if (TryGetLeaderboard(leaderboardId, out leaderboard))
        {
            
            if(AGSClient.IsServiceReady()) {
				AGSLeaderboardsClient.SubmitScore( leaderboard, score );
			} else {
				Logger.Log("GameCircle not ready yet");
				AGSClient.Init(true, true, false);		                
			}
       }
	}
    
    public string GetGameCenterPlayerName()
    {
        Logger.Log("GetGameCenterPlayerName NOT IMPLEMENTED ON KINDLE");

        return string.Empty;
    }

	public void GetWorldRank(string leaderboardId)
	{
		string leaderboard;

        if (TryGetLeaderboard(leaderboardId, out leaderboard))
        {
            if (AGSClient.IsServiceReady())
            {
				
                // The reply arrives later through RecivedWorldRank or FailToReciveWorldRank, with
                // the daily global scope fixed here. A client that isn't ready produces no fail
                // event.
                AGSLeaderboardsClient.RequestLocalPlayerScore(leaderboard, LeaderboardScope.GlobalDay);
            }
            else
            {
				Logger.Log("GameCircle not ready yet");
				
			}
        }
	}

	#endregion

	#region Achievements

	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {
		if(AGSClient.IsServiceReady()) {
			Logger.Log("AmazonGameCircleProvider: ShowLeaderboards");
			AGSLeaderboardsClient.ShowLeaderboardsOverlay();
		} else {
			Logger.Log("GameCircle not ready yet");
			AGSClient.Init(true, true, false);
		}
	}

    /// <summary>
    /// A key already in completeAchievements returns at once, so completed achievements are not
    /// sent again; the set must already exist, which means Initialize has run. Percent is on a
    /// 0–100 scale: 100 or more also marks the key complete locally, while 60 only updates
    /// progress.
    /// </summary>
    public void ReportAchievement(string achevemenetId, float percent)
    {
        if (completeAchievements.Contains(achevemenetId))
        {
            return;
        }
        string achievemenet;
        if (TryGetAchievement(achevemenetId, out achievemenet))
        {
            Logger.Log("Try report achievement " + achievemenet + " with percent=" + percent);
            if(AGSClient.IsServiceReady()) {

                AGSAchievementsClient.UpdateAchievementProgress(achievemenet, percent);

                if (percent >= 100.0f)
                {
                    completeAchievements.Add(achevemenetId);
                }
            } else {
                Logger.Log("GameCircle not ready yet");
                AGSClient.Init(true, true, false);	
			}
        }
    }

	public void ResetAchievements()
    {
        Logger.Log("ResetAchievements NOT IMPLEMENTED ON KINLDE");
	}

	// note that a dialog overlay launches on top of your app when called
    public void ShowAchievements()
    {
		if(AGSClient.IsServiceReady()) {

            AGSAchievementsClient.ShowAchievementsOverlay();

            // Raised right after the overlay opens, because the overlay launches on top of the app
            // and pauses it.
            OnFalseBackFromBackground();

        } else {
			Logger.Log("GameCircle not ready yet");
			AGSClient.Init(true, true, false);			
		}
	}

	#endregion

    #endregion

    #region plugin manager
    /// <summary>
    /// A null lookup means the key is missing from the local parameters file; the log names the key
    /// so it can be added.
    /// </summary>
    bool TryGetLeaderboard(string leaderboardId, out string leaderboard)
    {

        leaderboard = PluginManager.GetLocalParameter(leaderboardId);

        if (leaderboard == null)
        {
            Logger.Log("Plugin Manager dont have leaderboard=" + leaderboardId + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }

        return true;
    }

    bool TryGetAchievement(string achievementId, out string achievement)
    {
        achievement = PluginManager.GetLocalParameter(achievementId);

        if (achievement == null)
        {
            Logger.Log("Plugin Manager dont have achievement=" + achievementId + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }

        return true;
    }
    #endregion

	/// <summary>
	/// A pause raises the event only while loginInProgress is true.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(pause && loginInProgress) {
			OnFalseBackFromBackground();


		}
	}

}
