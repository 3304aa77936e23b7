/*
 * Tweens this object's local position between two points and tracks whether the tween is running.
 * Every Play overload funnels into the five-argument one. That overload stops any running tween,
 * turns the target into parent space, and starts a coroutine that steps an Animator enumerator.
 * Stop and Reset share the IsPlaying flag with it. Reset restores the position captured in Awake.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameObjectMovementAnimation : MonoBehaviour, IAnimation {
	
	[Serializable]
	public class AnimationParamters{
		public Ease ease;
		public float time;		
		public Vector3 movementVector;
	}
	public AnimationParamters animationParameters;
	private Vector3 startPosition;
	
    public bool ignoreTimeScale = true;
    public bool IsPlaying { get; set; }

    void Awake()
    {
	    // Captured once, before any Play, so Reset returns here however many moves have run since.
	    startPosition = transform.localPosition;
    }
	
	#region IAnimator
	public void Play()
	{
		// Moves by movementVector from wherever the object is now. The target is already in local
		// space, so localTarget is true and the parent conversion is skipped.
		Play(transform.localPosition, transform.localPosition + animationParameters.movementVector , animationParameters.time, animationParameters.ease, true);
	}
	
	public void Play(Vector3 start, Vector3 finish)
	{
		Play(start, finish, animationParameters.time, animationParameters.ease);
	}
	
	public void Play(Vector3 start, Vector3 finish, float time)
	{
		Play(start, finish, time, animationParameters.ease);
	}
	
	public void Play(Vector3 start, Vector3 finish, float time, Ease ease)
	{
	 	Play(start, finish, time, ease, false);
	}
	
    public void Play(Vector3 start, Vector3 finish, float time, Ease ease, bool localTarget)
    {
        Stop();
        IsPlaying = true;
        // Unless localTarget is set, finish is a world point and is turned into parent space;
        // start is never converted. Example: an unrotated, unscaled parent at world (10,0,0) and a
        // finish of (12,0,0) give a local target of (2,0,0).
        if(transform.parent != null && !localTarget)
        {
            finish = transform.parent.InverseTransformPoint(finish);
        }
        // A zero time snaps straight to finish and starts no coroutine.
        if (time == 0)
        {
            Debug.Log("Animation time is set to 0");
            transform.localPosition = finish;
            return;
        }
		
        transform.localPosition = start;		

        StartCoroutine(Animate(transform, finish, time, ease));
    }

    private IEnumerator Animate(Transform transform, Vector3 finish, float time, Ease ease)
    {
        IEnumerator animation;
        if (ignoreTimeScale)
        {
            animation = Animator.MoveToRealTime(transform, finish, time, ease);
        }
        else
        {
            animation = Animator.MoveTo(transform, finish, time, ease);
        }

        // Stepping the inner enumerator by hand, rather than yielding it whole, lets IsPlaying be
        // cleared right after the last step.
        while (animation.MoveNext())
        {
            yield return animation.Current;
        }
        IsPlaying = false;
    }
	
	public virtual void Stop()
	{
        StopAllCoroutines();
        IsPlaying = false;
	}
	
	public virtual void Reset()
	{
		Stop();
		transform.localPosition = startPosition;
	}
	#endregion
}
