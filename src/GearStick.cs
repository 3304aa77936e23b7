/*
 * A gear lever that is tapped or dragged along one axis: each integer state maps to a position of
 * the stick sprite inside the background sprite, and a rise or fall in state tells PlayerInput to
 * shift up or down. The static gearState holds the chosen gear, so OnEnable can restore it after
 * the object is re-enabled. A level load resets it. Start must run first, because OnEnable only
 * restores state once isStarted is set.
 */
using UnityEngine;
using System.Collections;

public class GearStick : StateControll
{
	private float rendererSizeNultiplier = 0.925f;
	
	public exSprite stickModel;
	public exSprite backgroundModel;
	
	private float travel;
	private float basePosition;
	
	private static int gearState;
	
	private bool isStarted;
	
	protected override void Start()
	{
		base.Start();
		
		LevelManager.Instance.LevelLoaded += HandleLevelLoaded;
		
		// Travel is the usable length, which is the background scaled by 0.925 minus the stick's
		// own length. For example, a background of 100 and a stick of 20 give 92.5 - 20 = 72.5.
		travel = backgroundModel.renderer.bounds.size[(int)axis] * rendererSizeNultiplier - stickModel.renderer.bounds.size[(int)axis];
		// This is the background centre minus half the travel, so the stick centre spans
		// basePosition to basePosition + travel.
		basePosition = backgroundModel.renderer.bounds.center[(int)axis] - 
			(backgroundModel.renderer.bounds.extents[(int)axis] * rendererSizeNultiplier - stickModel.renderer.bounds.extents[(int)axis]);
		
		PutStickInPosition();
		
		isStarted = true;
		OnEnable();
	}
	
	protected void OnEnable()
	{
		if (isStarted)
		{
			State = gearState;
			LastState = State;
			OnStateChange();
		}
	}
	
	void HandleLevelLoaded ()
	{
		if (gameObject.active)
		{
			ResetState();
			gearState = State;
			PlayerInput.Instance.GearUp();
		}
	}
	
	public override void HandleColliderTouchUp(ObserverTouch touch)
	{
		if (WasGestureTap())
		{
			// A tap only jumps between the two end states. A tap in a middle state matches neither
			// branch.
			if (State == maxState) DecreaseState();
			else if (State == minState) IncreaseState();
		}
		else
			base.HandleColliderTouchUp (touch);
	}
	
	public override void HandleColliderMoving (ObserverTouch touch)
	{
		Vector3 worldPos = guiCamera.ScreenToWorldPoint(touch.LastPos);
		
		Vector3 stickPosition = stickModel.transform.position;
		stickPosition[(int)axis] += (worldPos - lastPosition)[(int)axis];
		stickPosition[(int)axis] = Mathf.Clamp(stickPosition[(int)axis], basePosition, basePosition + travel);
		
		stickModel.transform.position = stickPosition;
		
		base.HandleColliderMoving(touch);
	}

	protected override void OnStateChange ()
	{
		if (State > LastState)
		{
			//Increase
			PlayerInput.Instance.GearUp();
		}
		else if (State < LastState)
		{
			//Decrease
			PlayerInput.Instance.GearDown();
		}
		
		if (isStarted) gearState = State;
		
		PutStickInPosition();
		base.OnStateChange ();
	}
	
	IEnumerator WaitAndShift()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	void PutStickInPosition()
	{
		// For example, minState 0, maxState 4 and State 1 give a fraction of 0.25, so the stick
		// sits a quarter of the way along the travel.
		float fraction = (float)(State - minState) / (maxState - minState);
		
		Vector3 stickPosition = stickModel.transform.position;
		stickPosition[(int)axis] = basePosition + travel * fraction;
		stickModel.transform.position = stickPosition;
	}
}
