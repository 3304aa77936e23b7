/*
 * Shows the gear stick's current state as a frame of this object's sprite animation, set once at
 * start and again on every state change event.
 */
using UnityEngine;

public class GearIndicator : MonoBehaviour
{
	public GearStick gearStick;
	
	private exSpriteAnimation animation;
	
	void Start ()
	{
		animation = GetComponent<exSpriteAnimation>();
		gearStick.StateChange += HandleGearStickStateChange;
		animation.SetFrame(animation.defaultAnimation.name, gearStick.State);
	} 
	
	void HandleGearStickStateChange (int state, int lastState)
	{
		animation.SetFrame(animation.defaultAnimation.name, gearStick.State);
	}
}
