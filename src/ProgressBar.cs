/*
 * A countdown bar split into thirds by the star time thresholds. Each frame it sets the bar's x
 * scale from elapsed time and, when a threshold passes, animates the next star. Nothing updates
 * until LevelLoaded takes the thresholds from the level settings and resets the stars, the index
 * and the scale.
 */
using UnityEngine;
using System.Collections;

public class ProgressBar : MonoBehaviour 
{
	public Transform bar;
	
	public exSpriteAnimation[] stars;
	private float[] timeThresholds;
	
	private Vector3 scale = Vector3.one;
	private int starIndex;
	
	void Start()
	{
		LevelManager.Instance.LevelLoaded += LevelLoaded;
	}
	
	void Update()
	{
		CalculateScale();
		AnimateBar();
		CheckStars();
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
			float starFraction = 0.333f;
			float timeElapsed = LevelManager.Instance.ElapsedTime;
			
			float greenTime;
			float remainingTime;
			float start;
			if (starIndex < timeThresholds.Length)
			{
				//Calculate how full the bar should be
				greenTime = timeThresholds[starIndex];
				if (starIndex>0) greenTime -= timeThresholds[starIndex-1];
				remainingTime = timeThresholds[starIndex] - timeElapsed;
				
				// In segment i the bar falls from 1 - i/3 to 1 - (i+1)/3. For example, with
				// thresholds 10, 20, 30 at time 15, start is 0.334, green is 10 and remaining is
				// 5, so the result is 0.334 + 0.5·0.333, about 0.5.
				start = 1.0f - (starIndex+1) * starFraction;
			}
			else 
			{
				//Calculate how full the bar should be
				greenTime = LevelManager.Instance.TimeLimit - timeThresholds[timeThresholds.Length-1];
				remainingTime = LevelManager.Instance.TimeLimit - timeElapsed;
				
				start = 0.0f;
				// Past the last threshold, the share of the bar the thirds leave over is spread
				// over the time from that threshold to the limit.
				starFraction = 1.0f - starFraction * timeThresholds.Length;
			}
			
			float res = start + remainingTime / greenTime * starFraction;
			scale.x = Mathf.Clamp01(res);
		}
	}
	
	void CheckStars()
	{
		if (LevelManager.Instance.IsGameStarted && 
		    timeThresholds != null &&
		    starIndex < timeThresholds.Length)
		{
			float timeElapsed = LevelManager.Instance.ElapsedTime;
			
			if (timeElapsed >= timeThresholds[starIndex])
			{
				StartCoroutine(AnimateStar (starIndex));
				// At most one star advances per frame, so several thresholds passed at once are
				// handled over the following frames.
				starIndex++;
			}
		}
	}
	
	IEnumerator AnimateStar(int starIndex)
	{
		yield return StartCoroutine(Animator.ScaleToRealTime(stars[starIndex].transform, Vector3.one * 1.2f, 0.25f));
		stars[starIndex].PlayDefault();
		stars[starIndex].transform.localScale = Vector3.one;
	}
	
	void LevelLoaded()
	{
		if (LevelManager.Instance.Settings != null)
		{
			timeThresholds = LevelManager.Instance.Settings.timeThresholds;
			foreach (exSpriteAnimation star in stars) star.SetFrame(star.defaultAnimation.name,0);
			starIndex = 0;
			scale.x = 1.0f;
		}
	}
}
