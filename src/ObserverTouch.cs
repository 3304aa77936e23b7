using UnityEngine;

/// <summary>
/// A finger held on an ObserverCollider: which finger, and its last screen position.
/// </summary>
public class ObserverTouch
{
	public int FingerId { get; private set; }
	public Vector2 LastPos { get; set; }
	
	public ObserverTouch(int fingerId, Vector2 position)
	{
		FingerId = fingerId;
		LastPos = position;
	}
}
