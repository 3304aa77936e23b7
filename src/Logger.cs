using UnityEngine;

/// <summary>
/// The plugin manager's log: lines are written only while DEBUG is on, which the platform's config
/// sets.
/// </summary>
public static class Logger
{
	public static bool DEBUG;

	public static void Log(string message)
	{
		if(DEBUG)
		{
			Debug.Log(message);
		}
	}
}
