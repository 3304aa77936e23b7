/*
 * Tilt steering. The device's y acceleration, raised to the fourth power with its sign kept and
 * scaled by sensitivity, sets a target that Value eases toward.
 */
using UnityEngine;

public class SteeringAccelerometer : InputControll
{
	private float targetValue;
	private float input;
	
	void Update()
	{
		//Read accelerometer
		input = -Input.acceleration.y;
		
		float delta = PlayerInput.Instance.steeringSensitivity / (PlayerInput.maxSensitivity - PlayerInput.minSensitivity) - 0.5f;
		Debug.Log (delta);
		// With delta 0, a gain of 36 means a tilt of about 0.41 reaches full lock, since 0.41^4 ·
		// 36 ≈ 1.02.
		targetValue = Mathf.Clamp(Mathf.Sign (input) * input*input*input*input * 36.0f * (1f + delta * 0.15f), -1.0f, 1.0f);
		
		//Set estimated value
		if (Value != targetValue)
		{
			Value = Mathf.Lerp (Value, targetValue, Time.deltaTime * (0.3f + PlayerInput.Instance.steeringSensitivity * 0.949f));
		}
	}
}
