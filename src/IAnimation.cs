/// <summary>
/// An animation that can be started.
/// </summary>
public interface IAnimation
{
	void Play();
}
