using UnityEngine;

/// <summary>
/// Where a banner goes, and optionally the size it should have.
/// </summary>
public class BannerParameters
{
	public BannerPosition position;
	public bool haveAdditionalParameters;
	public BannerAdditionalParameters aditinalParameters;
}

public class BannerAdditionalParameters
{
	public Vector2 suggestedSize;
	public bool showOnlyInSuggestedSize;
}
