/*
 * Turns level and vehicle events into on-screen messages through MessageDisplayManager. These are
 * a time-penalty figure beside the progress bar, a game-over bubble on timeout, and warning
 * bubbles when the car or trailer enters the end trigger without having visited every waypoint or
 * at a wrong approach angle. The vehicle handlers are attached each time a level loads. A timer
 * flag blocks a new warning bubble while one is still showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageManager : MonoBehaviour
{
	private bool timeWarningDisplayed;
	
	private float warningMessageDuration = 4.0f;
	private bool turnAroundActive, waypointActive;
	
	void Start()
	{
		LevelManager.Instance.TimePenaltyApplied += HandleLevelManagerInstanceTimePenaltyApplied;
		LevelManager.Instance.LevelLoaded += HandleLevelManagerInstanceLevelLoaded;
		LevelManager.Instance.GameTimeout += HandleLevelManagerInstanceGameTimeout;
	}
	
	void Update()
	{
		if (LevelManager.Instance.IsGameStarted)
		{
			CheckTimeWarnings();
		}
	}
	
	void CheckTimeWarnings() 
	{
		// This is the fraction of the time limit already used. For example, a limit of 100 with 15
		// left gives 0.85, which passes the 0.8 mark. The flag means that happens only once per
		// level.
		float timeProgress = (LevelManager.Instance.TimeLimit - LevelManager.Instance.TimeLeft) / LevelManager.Instance.TimeLimit;
		
		if (timeProgress > 0.8f && !timeWarningDisplayed) 
		{
			//Time's running out!
			timeWarningDisplayed = true;
		}
	}
	
	void HandleLevelManagerInstanceLevelLoaded()
	{
		timeWarningDisplayed = false;
		
		InitVehicleHandlers();
	}
	
	void HandleLevelManagerInstanceGameTimeout (float duration)
	{
		MessageDisplayManager.Instance.DisplayBubble("Game Over. Out of time.", duration);
	}
	
	void HandleLevelManagerInstanceTimePenaltyApplied (float penalty)
	{
		// The penalty is placed ten units right of the progress bar and one unit back along z. It
		// is shown negated with no decimals, so 5 becomes -5s.
		Vector3 penaltyPosition = ProgressBarSteady.Instance.transform.position + Vector3.right * 10 - Vector3.forward;
		MessageDisplayManager.Instance.DisplayMessage((-penalty).ToString("F0")+"s", MessageStyle.Warning, penaltyPosition, 2.0f);
	}
	
	private void InitVehicleHandlers()
	{
		if (Car.Instance != null)
		{
			Car.Instance.EndGameTriggerEntered += HandleCarInstanceEndGameTriggerEntered;
		}
		
		if (Trailer.Instance != null)
		{
			Trailer.Instance.EndGameTriggerEntered += HandleTrailerInstanceEndGameTriggerEntered;
		}
	}
		
	void HandleTrailerInstanceEndGameTriggerEntered (Transform trigger)
	{
		// Both checks share the timer flag, so when the waypoint bubble starts, the backwards
		// bubble is skipped on the same trigger entry.
		CheckForWarningMessages();
		if (!Trailer.Instance.CorrectApproachAngle)
			CheckForBackwardsMessage();
	}
	
	void HandleCarInstanceEndGameTriggerEntered (Transform trigger)
	{
		CheckForWarningMessages();
		if (!Car.Instance.CorrectApproachAngle)
			CheckForBackwardsMessage();
	}
	
	void CheckForWarningMessages()
	{
		if (!WaypointManager.Instance.VisitedAll)
			CheckForWaypointMessage();
	}
	
	void CheckForWaypointMessage()
	{
		if (!turnAroundActive && !waypointActive)
		{
			StartCoroutine(WarningMessageTimer());
			MessageDisplayManager.Instance.DisplayBubble("Complete the\ncourse first!", warningMessageDuration);
		}
	}
	
	void CheckForBackwardsMessage()
	{
		if (!turnAroundActive && !waypointActive)
		{
			StartCoroutine(WarningMessageTimer());
			MessageDisplayManager.Instance.DisplayBubble("Turn around!", warningMessageDuration);
		}
	}
	
	IEnumerator WarningMessageTimer()
	{
		// The flag is set before the first yield, so it is already true when StartCoroutine
		// returns.
		turnAroundActive = true;
		yield return new WaitForSeconds(warningMessageDuration);
		turnAroundActive = false;
	}
}
