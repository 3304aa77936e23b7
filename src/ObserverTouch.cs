/// <summary>
/// A finger held on an ObserverCollider: which finger, and its last screen position.
/// </summary>
public class ObserverTouch
{
	public int FingerId { get; private set; }
	public UnityEngine.Vector2 LastPos { get; set; }
	
	public ObserverTouch(int fingerId, UnityEngine.Vector2 position)
	{
		FingerId = fingerId;
		LastPos = position;
	}
}
