using UnityEngine;

/// <summary>
/// Flurry analytics on Android: starts the session. It raises no events.
/// </summary>
public class AndroidFlurryProvider : MonoBehaviour
{
	/// <summary>
	/// ids[0] is the Flurry app id.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		if(parent != null)
		{
			transform.parent = parent;
		}
		FlurryAndroid.onStartSession(ids[0]);
	}
}
