/*
 * Relays ad callbacks, each carrying a string, from one persistent object into static events after
 * logging them, so subscribers need no reference to the instance.
 */
using UnityEngine;

public class AmazonAdsManager : MonoBehaviour {

	public static event System.Action onAdLoadedEvent;
	public static event System.Action onAdFailedEvent;
	public static event System.Action onInterstitialLoadedEvent;
	public static event System.Action onInterstitialFailedEvent;

	void Awake()
	{
		// Names the object after its class so it can be found by that exact name.
		gameObject.name = GetType().ToString();
		// Keeps the object alive across scene loads.
		DontDestroyOnLoad(this);
		Debug.Log("<<< AmazonAdsManager name: " + gameObject.name);
	}

	// These are mostly debug messages. They will print to your log file.
	public void onAdCollapsed(string parameter)
	{
		Debug.Log("AMAZON onAdCollapsed: " + parameter);
		// The null check avoids a NullReferenceException when no handler is subscribed.
		if(onAdLoadedEvent != null) onAdLoadedEvent();
	}
	
	public void onAdExpanded(string parameter)
	{
		Debug.Log("AMAZON onAdExpanded: " + parameter);
		
		if(onAdLoadedEvent != null) onAdLoadedEvent();
	}
	
	public void onAdFailedToLoad(string parameter)
	{
		Debug.Log("AMAZON onAdFailedToLoad: " + parameter);
		
		if(onAdFailedEvent != null) onAdFailedEvent();
	}

	public void onAdLoaded(string parameter)
	{
		Debug.Log("AMAZON onAdLoaded: " + parameter);
		
		if(onAdLoadedEvent != null) onAdLoadedEvent();
	}
}
