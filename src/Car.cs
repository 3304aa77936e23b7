using UnityEngine;

public class Car : Vehicle
{
	/// <summary>Set from the steering options: true when the player shifts gears himself.</summary>
	public bool ManualGearBox { get; set; }
	
	private static Car instance;
	
	public static Car Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( Car ) ) as Car;
			return instance;
		}
	}
}
