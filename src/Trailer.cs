/*
 * Finds the scene's Trailer on first use and caches it thereafter.
 */
using UnityEngine;

public class Trailer : Vehicle
{
	private static Trailer instance;
	
	public static Trailer Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( Trailer ) ) as Trailer;
			return instance;
		}
	}
}
