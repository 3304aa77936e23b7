/*
 * A touch pedal. While it is held, Value eases toward 1 and the sprite squashes vertically. On
 * release, Value snaps back to 0 and the sprite resets.
 */
using UnityEngine;

public class Pedal : InputControll
{
	private exSprite model;
	private ObserverCollider collider;

	private float targetValue;
	private Vector2 targetScale;
	private Vector2 startScale;
	
	private float animationScale = 0.7f;
	private float increaseSpeed = 2.0f;
	
	void Start()
	{
		model = GetComponentInChildren<exSprite>();	
		collider = GetComponent<ObserverCollider>();
		collider.TouchDown += HandleColliderTouchDown;
		collider.TouchUp += HandleColliderTouchUp;
		// The end of a drag is handled the same way as lifting the finger.
		collider.EndMove += HandleColliderTouchUp;
		
		startScale = model.scale;
	}
	
	public void HandleColliderTouchUp (ObserverTouch touch)
	{
		targetValue = 0.0f;
		Value = 0.0f;
		model.scale = startScale;
	}

	public void HandleColliderTouchDown (ObserverTouch touch)
	{
		targetScale = startScale;
		targetValue = 1.0f;
	}
	
	void Update()
	{
		if (Value != targetValue)
		{
			Value = Mathf.Lerp (Value, targetValue, Time.deltaTime * increaseSpeed);
			// Height shrinks from full at Value 0 to 0.7 at Value 1. For example, Value 0.5 gives
			// 0.5·0.3 + 0.7 = 0.85 of the start height.
			targetScale.y = startScale.y * ((1.0f - Value) * (1.0f - animationScale) + animationScale);
			model.scale = targetScale;
		}
	}
}
