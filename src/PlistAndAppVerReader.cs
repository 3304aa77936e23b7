using UnityEngine;

/// <summary>
/// The app's own version and bundle identifier, as the player reports them.
/// </summary>
public static class PlistAndAppVerReader
{
	public static string GetAppVersion()
	{
		return Application.version;
	}

	public static string GetBundleIdentifier()
	{
		return Application.identifier;
	}
}
