using UnityEngine;

/// <summary>
/// What the car and the trailer share: entering the level's end trigger (the collider tagged
/// "EndGame") raises EndGameTriggerEntered; any other trigger may be a waypoint.
/// </summary>
public class Vehicle : MonoBehaviour
{
	public const string EndGameTag = "EndGame";
	
	private Transform endGameTrigger;
	
	public event System.Action<Transform> EndGameTriggerEntered;
	
	/// <summary>
	/// True while the vehicle heads the way the end trigger faces (less than 90 degrees apart).
	/// </summary>
	public bool CorrectApproachAngle
	{
		get { return endGameTrigger == null || Vector3.Angle(transform.forward, endGameTrigger.forward) < 90; }
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == EndGameTag)
		{
			endGameTrigger = other.transform;
			OnEndGameTriggerEntered(other.transform);
		}
		else if (WaypointManager.Instance != null)
			WaypointManager.Instance.Visit(other.transform);
	}
	
	private void OnEndGameTriggerEntered(Transform trigger)
	{
		if (EndGameTriggerEntered != null)
			EndGameTriggerEntered(trigger);
	}
}
