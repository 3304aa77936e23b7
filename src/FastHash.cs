/// <summary>
/// A hash of a key that stays the same from run to run, used as a PlayerPrefs key.
/// </summary>
public static class FastHash
{
	public static string GenerateFastUniqueHash(string key)
	{
		// FNV-1a, 64 bit
		ulong hash = 14695981039346656037UL;
		foreach(char c in key)
		{
			hash = (hash ^ c) * 1099511628211UL;
		}
		return hash.ToString("x16");
	}
}
