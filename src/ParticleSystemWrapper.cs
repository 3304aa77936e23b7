/*
 * Plays the attached particle system while a coroutine sets its time to the real seconds elapsed
 * since Play, restarting the count for looping systems.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemWrapper : MonoBehaviour, IAnimation
{    
  	private ParticleSystem particleSystem;
	
	void Start()
	{
        particleSystem = GetComponent<ParticleSystem>();  
	}

    public void Play()
    {
        Debug.Log("PLAY");
        particleSystem.Play();
        StartCoroutine(ProgressAnimation());
    }

    private IEnumerator ProgressAnimation()
    {
        float startTime = Time.realtimeSinceStartup;
        float elapsed = 0;
        // With a duration of 2, a frame at 2.01 seconds restarts the count when loop is set.
        // Otherwise the while condition fails and the coroutine ends.
        while (elapsed <= particleSystem.duration)
        {
            elapsed = Time.realtimeSinceStartup - startTime;
            particleSystem.time = elapsed;
            Debug.Log(elapsed);
            if (elapsed > particleSystem.duration && particleSystem.loop)
            {
                startTime = Time.realtimeSinceStartup;
                elapsed = 0;
            }
            yield return null;
        }
    }
}
