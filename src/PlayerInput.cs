/*
 * Holds the steering sensitivity and the current gear on one scene object, reached through
 * Instance; GearUp and GearDown step the gear by one and log it.
 */
using UnityEngine;

/// <summary>
/// The player's driving settings and the gear the controls shift.
/// </summary>
public class PlayerInput : MonoBehaviour
{
	public const float minSensitivity = 0.1f;
	public const float maxSensitivity = 2.0f;
	
	public float steeringSensitivity = 1.0f;
	public int gear;
	
	private static PlayerInput instance;
	
	public static PlayerInput Instance {
		get {
			// While no PlayerInput is found, this stays null and the scene is searched again on
			// each read.
			if( instance == null )
				instance = FindObjectOfType( typeof( PlayerInput ) ) as PlayerInput;
			return instance;
		}
	}
	
	public void GearUp()
	{
		// No bound is checked here, so repeated calls can take gear below zero or past any top
		// gear.
		gear++;
		Debug.Log("Gear up: " + gear);
	}
	
	public void GearDown()
	{
		gear--;
		Debug.Log("Gear down: " + gear);
	}
}
