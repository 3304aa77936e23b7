/*
 * Holds the level's waypoints and the distinct ones a vehicle has entered; VisitedAll compares
 * that count with the array's length.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's waypoints; a vehicle entering one visits it.
/// </summary>
public class WaypointManager : MonoBehaviour
{
	public Transform[] waypoints;
	
	private readonly HashSet<Transform> visited = new HashSet<Transform>();
	
	private static WaypointManager instance;
	
	public static WaypointManager Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( WaypointManager ) ) as WaypointManager;
			return instance;
		}
	}
	
	public bool VisitedAll
	{
		get { return visited.Count == waypoints.Length; }
	}
	
	public void Visit(Transform waypoint)
	{
		// Transforms not in the array are ignored, and the set drops repeats, so entering a
		// waypoint twice counts once.
		if (System.Array.IndexOf(waypoints, waypoint) >= 0)
			visited.Add(waypoint);
	}
}
