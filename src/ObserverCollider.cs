using UnityEngine;
using System.Linq;

/// <summary>
/// Watches the screen's touches for the control it sits on. A finger that comes down inside the
/// renderer's bounds, as seen through the camera, is held until it lifts: TouchDown, then
/// BeginMove and Moving while it moves, then EndMove (after a move) and TouchUp.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public Camera cam;
	
	public event System.Action<ObserverTouch> TouchDown;
	public event System.Action<ObserverTouch> TouchUp;
	public event System.Action<ObserverTouch> BeginMove;
	public event System.Action<ObserverTouch> Moving;
	public event System.Action<ObserverTouch> EndMove;
	
	private ObserverTouch touch;
	private bool isMoving;
	private int[] lastFingers = new int[0];
	
	void Update()
	{
		if (touch != null)
			FollowTouch();
		else
			CatchTouch();
		lastFingers = Input.touches.Select(t => t.fingerId).ToArray();
	}
	
	void CatchTouch()
	{
		Bounds area = renderer.bounds;
		foreach (Touch t in Input.touches)
		{
			Vector3 worldPos = cam.ScreenToWorldPoint(t.position);
			worldPos.z = area.center.z;
			if (!lastFingers.Contains(t.fingerId) && area.Contains(worldPos))
			{
				touch = new ObserverTouch(t.fingerId, t.position);
				isMoving = false;
				Raise(TouchDown);
				return;
			}
		}
	}
	
	void FollowTouch()
	{
		foreach (Touch t in Input.touches.Where(t => t.fingerId == touch.FingerId))
		{
			if (t.position.x != touch.LastPos.x || t.position.y != touch.LastPos.y)
			{
				if (!isMoving)
				{
					isMoving = true;
					Raise(BeginMove);
				}
				touch.LastPos = t.position;
				Raise(Moving);
			}
			return;
		}
		if (isMoving) Raise(EndMove);
		Raise(TouchUp);
		touch = null;
	}
	
	private void Raise(System.Action<ObserverTouch> handler)
	{
		if (handler != null)
			handler(touch);
	}
}
