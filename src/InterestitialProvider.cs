namespace PluginMessages
{
	/// <summary>
	/// The networks that the editor stands in for, one per tag of the ad sequences.
	/// </summary>
	public enum InterestitialProvider
	{
		AM,
		RM,
		CB,
		PH,
		IA,
		MP,
		MM,
		BP,
		AL,
	}
}
