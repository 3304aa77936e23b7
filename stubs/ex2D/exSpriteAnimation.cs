// Stands in for ex2D's exSpriteAnimation: plays frame clips on a sprite. Here it keeps which clip
// and frame are shown and whether the default clip is playing, for the host to read.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
	public exSpriteAnimationClip defaultAnimation = new exSpriteAnimationClip();

	/// <summary>The clip and frame shown.</summary>
	public string clip;
	public int frame;
	public bool playing;

	/// <summary>Shows one frame of the named clip and stops playing.</summary>
	public void SetFrame(string name, int frame)
	{
		clip = name;
		this.frame = frame;
		playing = false;
	}

	public void PlayDefault()
	{
		clip = defaultAnimation.name;
		frame = 0;
		playing = true;
	}
}

public class exSpriteAnimationClip
{
	public string name = "default";
}
