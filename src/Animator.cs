using UnityEngine;
using System.Collections;

/// <summary>
/// The project's tweens, as coroutines: each moves one property to a target over a time, in game
/// time, or in real time for the RealTime ones.
/// </summary>
public static class Animator
{
	public delegate IEnumerator Tween(Transform transform, Vector3 to, float time);
	
	public static IEnumerator ScaleTo(Transform transform, Vector3 to, float time)
	{
		Vector3 from = transform.localScale;
		return Run(t => transform.localScale = Vector3.Lerp(from, to, t), time, Ease.Linear, false);
	}
	
	public static IEnumerator ScaleToRealTime(Transform transform, Vector3 to, float time)
	{
		Vector3 from = transform.localScale;
		return Run(t => transform.localScale = Vector3.Lerp(from, to, t), time, Ease.Linear, true);
	}
	
	/// <summary>Turns to the local Euler angles, each angle the short way round.</summary>
	public static IEnumerator RotateTo(Transform transform, Vector3 to, float time)
	{
		Vector3 from = transform.localEulerAngles;
		Vector3 delta = new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
		return Run(t => transform.localEulerAngles = from + delta * t, time, Ease.Linear, false);
	}
	
	public static IEnumerator MoveTo(Transform transform, Vector3 to, float time, Ease ease)
	{
		Vector3 from = transform.localPosition;
		return Run(t => transform.localPosition = Vector3.Lerp(from, to, t), time, ease, false);
	}
	
	public static IEnumerator MoveToRealTime(Transform transform, Vector3 to, float time, Ease ease)
	{
		Vector3 from = transform.localPosition;
		return Run(t => transform.localPosition = Vector3.Lerp(from, to, t), time, ease, true);
	}
	
	/// <summary>Fades the sprite's color to the target.</summary>
	public static IEnumerator LerpColor(exSprite sprite, Color to, float time)
	{
		Color from = sprite.color;
		return Run(t => sprite.color = Color.Lerp(from, to, t), time, Ease.Linear, false);
	}
	
	/// <summary>
	/// Tweens to `to`, back to `from`, and so on until the owner stops its coroutines; each leg runs
	/// on the owner.
	/// </summary>
	public static IEnumerator PingPongAnimation(Tween tween, Transform transform, Vector3 from, Vector3 to, float time, MonoBehaviour owner)
	{
		while (true)
		{
			yield return owner.StartCoroutine(tween(transform, to, time));
			yield return owner.StartCoroutine(tween(transform, from, time));
		}
	}
	
	/// <summary>Calls apply with the eased progress, 0 to 1, once a frame until the time is up.</summary>
	private static IEnumerator Run(System.Action<float> apply, float time, Ease ease, bool realTime)
	{
		float elapsed = 0;
		float start = Time.realtimeSinceStartup;
		while (elapsed < time)
		{
			apply(Evaluate(ease, elapsed / time));
			yield return null;
			elapsed = realTime ? Time.realtimeSinceStartup - start : elapsed + Time.deltaTime;
		}
		apply(1);
	}
	
	private static float Evaluate(Ease ease, float t)
	{
		switch (ease)
		{
			case Ease.EaseIn: return t * t;
			case Ease.EaseOut: return t * (2 - t);
			case Ease.EaseInOut: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			default: return t;
		}
	}
}
