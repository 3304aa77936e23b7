/*
 * Loops a rotation wobble and a scale pulse on this transform through Animator ping-pong
 * coroutines, chosen by animationAspects. Animate records the current pose into startScale and
 * startRotation. Stop eases back to that pose and Reset snaps back to it, and IsAnimating tells
 * both whether there is anything to undo.
 */
using UnityEngine;
using System.Collections;

public class LoopingAnimation : MonoBehaviour, IAnimation {
   
    public bool IsAnimating { get; private set; }

    public AnimationAspects animationAspects;

    public bool playOnStart;

    public float rotation = 10;
    public float rotationTime = 0.8f;

    public float scaleVariation = 0.1f;
    public float scaleTime = 0.5f;

    public Vector3 startScale = Vector3.one;
    public Vector3 startRotation = Vector3.zero;

    void Start()
    {
        if(playOnStart)
        {
            Play();
        }
    }

    private void Animate()
    {
        // Restarting first snaps back to the recorded pose, so the pose captured below is the
        // resting one and not a mid-swing frame.
        if (IsAnimating)
        {
            Reset();
        }

        IsAnimating = animationAspects.animateRotation || animationAspects.animateScale;
        if(IsAnimating)
        {
            // Scale targets are absolute, not relative to the current scale, and only change x and
            // y. Example: scaleVariation 0.1 swings between (0.9, 0.9, 1) and (1.1, 1.1, 1).
            Vector3 to = Vector3.one * (1 + scaleVariation);
            Vector3 from = Vector3.one * (1 - scaleVariation);
            from.z = to.z = 1;

            startScale = transform.localScale;
            startRotation = transform.localRotation.eulerAngles;

            if (animationAspects.animateRotation)
            {
                StartCoroutine(Animator.PingPongAnimation(Animator.RotateTo, transform, new Vector3(0, 0, rotation), new Vector3(0, 0, -rotation), rotationTime, this));
            }            
            if (animationAspects.animateScale)
            {
                StartCoroutine(Animator.PingPongAnimation(Animator.ScaleTo, transform, from, to, scaleTime, this));
            }
        }
    }

    public void Play()
    {
        Animate();
    }
	
	public void Stop()
	{        
        StopAllCoroutines();
        StartCoroutine(StopSmooth());
	}

    IEnumerator StopSmooth()
    {
        StartCoroutine(Animator.RotateTo(transform, startRotation, 0.25f));
        // Rotation and scale ease back in parallel over 0.25 seconds, and only the scale tween is
        // awaited before IsAnimating clears.
        yield return StartCoroutine(Animator.ScaleTo(transform, startScale, 0.25f));
        IsAnimating = false;
    }

	public void Reset()
	{
		// Does nothing unless a loop is marked as running.
		if(IsAnimating)
        {
            StopAllCoroutines();
		    transform.localScale = startScale;
		    transform.localRotation = Quaternion.Euler(startRotation);
            IsAnimating = false;
        }
	}
}
