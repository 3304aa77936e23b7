/// <summary>
/// Which parts of the pose a looping animation moves.
/// </summary>
[System.Serializable]
public struct AnimationAspects
{
	public bool animateRotation;
	public bool animateScale;
}
