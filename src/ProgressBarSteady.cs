/*
 * A time bar for a single star that uses only the second time threshold. The bar shrinks from full
 * to half until that threshold, then from half to empty until the time limit. As the threshold
 * nears, the star loops its animation and its highlight pulses. Once the threshold is reached,
 * both stop and the star drops to frame 0. Instance finds the object if Start has not set it yet.
 * LevelLoaded hides the bar for infinite-time levels or a negative first threshold, and otherwise
 * resets all of this.
 */
using UnityEngine;
using System.Collections;

public class ProgressBarSteady : MonoBehaviour 
{
	public Transform bar;
	public exSpriteAnimation star;
	private LoopingAnimation starAnimation;
	public exSprite starHighlight;
	public float starWarningTime = 4.0f;
	
	private float[] timeThresholds;
	
	private Vector3 scale = Vector3.one;
	private Color transparent;
	private Color opaque;
	private bool isWarning;
	private bool isDisabling;
	
	private static ProgressBarSteady instance;
	
	public static ProgressBarSteady Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( ProgressBarSteady ) ) as ProgressBarSteady;
			return instance;
		}
	}
	
	void Start()
	{
		instance = this;
		LevelManager.Instance.LevelLoaded += LevelLoaded;
		
		// The highlight's own colour, at full and at zero alpha, forms the two ends of its pulse.
		// It starts hidden.
		opaque = starHighlight.color;
		opaque.a = 1f;
		
		transparent = opaque;
		transparent.a = 0f;
		
		starHighlight.color = transparent;
			
		starAnimation = star.GetComponent<LoopingAnimation>();
	}
	
	void Update()
	{
		CalculateScale();
		AnimateBar();
		CheckStar();
	}
	
	void AnimateBar()
	{
		if (scale != bar.localScale)
		{
			bar.localScale = scale;
		}
	}
	
	void CalculateScale()
	{
		if (LevelManager.Instance.IsGameStarted && timeThresholds != null)
		{
			float greenFraction = 0.5f;
			float timeElapsed = LevelManager.Instance.ElapsedTime;
			
			float greenTime;
			float remainingTime;
			float start;
			// For example, threshold 30, limit 60 and elapsed 45 take the second branch: start 0,
			// green 30, remaining 15, so 0 + 15/30·0.5 = 0.25.
			if (timeElapsed < timeThresholds[1])
			{
				//Calculate how full the bar should be
				greenTime = timeThresholds[1];
				remainingTime = timeThresholds[1] - timeElapsed;
				start = 0.5f;
			}
			else
			{
				//Calculate how full the bar should be
				greenTime = LevelManager.Instance.TimeLimit - timeThresholds[1];
				remainingTime = LevelManager.Instance.TimeLimit - timeElapsed;
				start = 0.0f;
			}			
			
			
			float res = start + remainingTime / greenTime * greenFraction;
			scale.x = Mathf.Clamp01(res);
		}
	}
	
	void CheckStar()
	{
		if (LevelManager.Instance.IsGameStarted && timeThresholds != null)
		{
			// This measures time as TimeLimit minus TimeLeft rather than ElapsedTime.
			float timeWaited = LevelManager.Instance.TimeLimit - LevelManager.Instance.TimeLeft;
			
			if (timeWaited >= timeThresholds[1] && !isDisabling)
			{
				// Stopping all coroutines ends the pulse loop before the fade-out starts.
				// isDisabling keeps this branch from running again until the next level load.
				StopAllCoroutines();
				starAnimation.Stop();
				isWarning = false;
				StartCoroutine(StopHighlightSmooth());
				isDisabling = true;
			}
			else 
			if (timeThresholds[1] - timeWaited < starWarningTime && !isWarning && !isDisabling)
			{
				//Play one more star animation
				isWarning = true;
				// This runs once, when fewer than starWarningTime seconds remain before the
				// threshold (4 by default).
				AnimateStarWarning();
			}
		}
	}
	
	IEnumerator StopHighlightSmooth()
	{
		yield return StartCoroutine(Animator.LerpColor(starHighlight, transparent, 0.25f));
		star.SetFrame(star.defaultAnimation.name, 0);
	}
	
	IEnumerator AnimateStartHighlight()
	{
		Color current = opaque;
		
		// Fades between opaque and transparent every 0.5 s. Each fade finishes before isWarning is
		// checked again.
		while (isWarning)
		{
			yield return StartCoroutine(Animator.LerpColor(starHighlight, current, 0.5f));
			if (current == opaque)
				current = transparent;
			else
				current = opaque;
		}
		
		starHighlight.color = transparent;
	}
	
	void AnimateStarWarning()
	{
		starAnimation.Play();
		StartCoroutine(AnimateStartHighlight());
	}
	
	void LevelLoaded()
	{
		// The else branch re-activates the object, so a timed level loaded after an infinite one
		// shows the bar again.
		if (LevelManager.Instance.IsInfiniteTime) gameObject.SetActiveRecursively(false);
		else gameObject.SetActiveRecursively(true);
		
		if (LevelManager.Instance.Settings != null)
		{
			StopAllCoroutines();
			starAnimation.Reset();
			star.SetFrame(star.defaultAnimation.name, 1);
			starHighlight.color = transparent;
			timeThresholds = LevelManager.Instance.Settings.timeThresholds;
			// A negative first threshold also hides the bar, but the reset below still runs.
			if (timeThresholds[0]<0)
			{
				gameObject.SetActiveRecursively(false);
			}
				
			scale.x = 1.0f;
			bar.localScale = Vector3.one;
			isWarning = false;
			isDisabling = false;
			
			PlaceStar();
		}
	}
	
	void PlaceStar()
	{
		Vector3 starPosition = star.transform.position;
		// The star is placed at the bar's x plus half its rendered width.
		starPosition.x = bar.position.x + bar.renderer.bounds.extents.x;
		star.transform.position = starPosition;
	}
}
