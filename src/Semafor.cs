/// <summary>
/// Counts the blocks taken; blocked until each is released.
/// </summary>
public class Semafor
{
	int blocks;

	public bool IsBlocked
	{
		get { return blocks > 0; }
	}

	public void Block()
	{
		blocks++;
	}

	public void Unblock()
	{
		if(blocks > 0)
		{
			blocks--;
		}
	}
}
