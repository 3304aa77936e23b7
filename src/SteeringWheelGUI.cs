/*
 * An on-screen steering wheel. Dragging around its centre adds to a desired angle, clamped to ±160
 * degrees. A sensitivity-scaled lerp moves the steering angle toward that target, and a separate,
 * capped lerp turns the sprite. Releasing sets the target to 0, so the wheel eases back to centre.
 * Value is the negated angle over 160, squared with its sign kept.
 */
using UnityEngine;

public class SteeringWheelGUI : InputControll 
{
	public Camera cam; 
	private int sign;
	public static float goBackSpeed = 3.0f;
	
	private exSprite model;
	private ObserverCollider collider;
	
	private float desiredRotation;
	private float rotation;
	
	private float rotationSpeed = 5.0f;
	private float maxRotation = 160.0f;
	private float maxVisualRotationStep = 25;
	
	private float visualRotation;
	private float currentVisualRotation;
	
	private Vector3 touchPosition;
	
	private float rotationIncreaseModifier = 3.0f;
	
	void Start()
	{
		model = GetComponentInChildren<exSprite>();
		collider = GetComponent<ObserverCollider>();
		collider.TouchDown += HandleColliderTouchDown;
		collider.TouchUp += HandleColliderTouchUp;
		collider.BeginMove += HandleColliderBeginMove;
		collider.Moving += HandleColliderMoving;
		
		LevelManager.Instance.GameFinished += HandleGameFinished;
	}
	
	void Update()
	{
		Debug.Log (PlayerInput.Instance.steeringSensitivity);
		rotation = Mathf.Lerp (rotation, desiredRotation, Time.deltaTime * PlayerInput.Instance.steeringSensitivity * 1.3f);
		// The sprite follows the steering angle more loosely and turns at most 25 degrees per
		// frame. If the lerp asks for 30 from 0, it is drawn at 25.
		visualRotation = Mathf.Lerp (currentVisualRotation, rotation, Time.deltaTime * rotationSpeed);

		//Speed limiter, so it does not rotate too fast
		if (Mathf.Abs (visualRotation - currentVisualRotation) > maxVisualRotationStep)
		{
			if (currentVisualRotation < rotation)
			{
				visualRotation = currentVisualRotation + maxVisualRotationStep;
			}
			else
			{
				visualRotation = currentVisualRotation - maxVisualRotationStep;
			}
		}
		
		currentVisualRotation = visualRotation;
		
		model.transform.localEulerAngles = new Vector3(0,0,currentVisualRotation);
		
		float result = -rotation/maxRotation;
		// For example, rotation 80 gives result -0.5 and Value -0.25. Squaring softens small
		// turns.
		Value = Mathf.Sign(result) * result * result;
	}
	
	void HandleGameFinished ()
	{
		rotation = 0;
	}
	
	void HandleColliderTouchDown (ObserverTouch touch)
	{
		// Grabbing the wheel freezes the target at the current angle, so it stops returning to
		// centre.
		desiredRotation = rotation;
	}
	
	void HandleColliderBeginMove (ObserverTouch touch)
	{
		touchPosition = cam.ScreenToWorldPoint(touch.LastPos);
	}
	
	void HandleColliderMoving (ObserverTouch touch)
	{
		Vector3 worldPos = cam.ScreenToWorldPoint(touch.LastPos);
		Vector3 directionVector = worldPos - touchPosition;
		
		// Jumps larger than 25 units between touch samples are ignored. touchPosition is not
		// updated in that case.
		if (Mathf.Abs(directionVector.x) + Mathf.Abs(directionVector.y) > maxVisualRotationStep)
			return;
			
		Vector3 signVector = Vector3.zero;
		Vector3 center = model.transform.position;
		
		// The sign vector makes a counterclockwise drag raise the angle, such as moving up on the
		// right side or moving left across the top.
		if (worldPos.x > center.x)
			signVector.y = 1.0f;
		else 
			signVector.y = -1.0f;
		if (worldPos.y > center.y)
			signVector.x = -1.0f;
		else 
			signVector.x = 1.0f;
		
		directionVector = Vector3.Scale(directionVector, signVector);
		
		float angleChange = (directionVector.x + directionVector.y);
		// Each world unit of drag adds 3 degrees to the target.
		desiredRotation += angleChange * rotationIncreaseModifier;
		desiredRotation = Mathf.Clamp(desiredRotation, -maxRotation, maxRotation);
		
		touchPosition = worldPos;
	}
	
	void HandleColliderTouchUp (ObserverTouch touch)
	{
		desiredRotation = 0;
	}
}
