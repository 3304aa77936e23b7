using UnityEngine;

/// <summary>
/// A control with discrete states from minState to maxState along one axis of its collider: a
/// drag ends in the state nearest to where it is let go. Each time the state is set, changed or
/// not, OnStateChange raises StateChange (state, lastState).
/// </summary>
public class StateControll : InputControll
{
	public enum Axis { X, Y, Z }
	
	public int minState;
	public int maxState = 1;
	public Axis axis = Axis.Y;
	public Camera guiCamera;
	
	public event System.Action<int, int> StateChange;
	
	public int State { get; protected set; }
	public int LastState { get; protected set; }
	
	/// <summary>
	/// The world point of the last touch.
	/// </summary>
	protected Vector3 lastPosition;
	
	private ObserverCollider collider;
	private bool wasMoved;
	
	protected virtual void Start()
	{
		collider = GetComponent<ObserverCollider>();
		collider.TouchDown += HandleColliderTouchDown;
		collider.BeginMove += HandleColliderBeginMove;
		collider.Moving += HandleColliderMoving;
		collider.TouchUp += HandleColliderTouchUp;
	}
	
	void HandleColliderTouchDown(ObserverTouch touch)
	{
		wasMoved = false;
		lastPosition = guiCamera.ScreenToWorldPoint(touch.LastPos);
	}
	
	void HandleColliderBeginMove(ObserverTouch touch)
	{
		wasMoved = true;
	}
	
	/// <summary>
	/// A tap is a touch let go without moving.
	/// </summary>
	protected bool WasGestureTap()
	{
		return !wasMoved;
	}
	
	public virtual void HandleColliderMoving(ObserverTouch touch)
	{
		lastPosition = guiCamera.ScreenToWorldPoint(touch.LastPos);
	}
	
	public virtual void HandleColliderTouchUp(ObserverTouch touch)
	{
		// The state nearest to where the touch was let go, with minState and maxState at the ends
		// of the collider's extent along the axis.
		Bounds area = collider.renderer.bounds;
		float fraction = (lastPosition[(int)axis] - area.min[(int)axis]) / area.size[(int)axis];
		SetState(minState + Mathf.RoundToInt(fraction * (maxState - minState)));
	}
	
	public void IncreaseState()
	{
		SetState(State + 1);
	}
	
	public void DecreaseState()
	{
		SetState(State - 1);
	}
	
	public void ResetState()
	{
		SetState(minState);
	}
	
	private void SetState(int state)
	{
		LastState = State;
		State = Mathf.Clamp(state, minState, maxState);
		OnStateChange();
	}
	
	protected virtual void OnStateChange()
	{
		if (StateChange != null)
			StateChange(State, LastState);
	}
}
