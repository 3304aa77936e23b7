using System;

/// <summary>
/// The order in which networks are asked for an ad, from a comma-separated list of tags; it goes
/// round, each call moving to the next tag.
/// </summary>
public class AdSequence
{
	string[] ads;
	int next;

	public AdSequence(string sequence)
	{
		ads = sequence.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i != ads.Length; ++i)
		{
			ads[i] = ads[i].Trim();
		}
	}

	public int Count
	{
		get { return ads.Length; }
	}

	/// <summary>
	/// string.Empty when the sequence is empty.
	/// </summary>
	public string GetNextAd()
	{
		if(ads.Length == 0)
		{
			return string.Empty;
		}
		string ad = ads[next];
		next = (next + 1) % ads.Length;
		return ad;
	}
}
