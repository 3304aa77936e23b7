/*
 * Switches between steering control sets. It shows or hides each GearStick below this object by
 * moving it between the GUI and GUIInvisible layers. It also passes the manual gearbox choice to
 * the car when a car exists.
 */
using UnityEngine;

public class SteeringOptionsManager : MonoBehaviour
{
	public GameObject[] steeringModes;
	
	private bool drivetrainManual;
	
	private static SteeringOptionsManager instance;
	
	public static SteeringOptionsManager Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( SteeringOptionsManager ) ) as SteeringOptionsManager;
			return instance;
		}
	}
	
	public bool DrivetrainManual 
	{ 
		get {return drivetrainManual;}
		set 
		{
			drivetrainManual = value;
			ChangeGearBoxVisibility(value);
			
			if (Car.Instance != null) Car.Instance.ManualGearBox = value;
		}
	}
	
	public void SetSteeringMode(int mode)
	{
		for (int i=0; i<steeringModes.Length; i++)
		{
			steeringModes[i].SetActiveRecursively(false);
		}
		
		// Visibility is applied again afterwards so the gear sticks of the newly active mode get
		// the current layer. GetComponentsInChildren skips inactive objects by default.
		steeringModes[mode].SetActiveRecursively(true);
		ChangeGearBoxVisibility(drivetrainManual);
	}
	
	private void ChangeGearBoxVisibility(bool isVisible)
	{
		string[] layers= new string[]{"GUIInvisible", "GUI"};
		GearStick[] gearSticks = GetComponentsInChildren<GearStick>();
		foreach (GearStick gearStick in gearSticks)
		{
			Util.MoveToLayer(gearStick.transform, LayerMask.NameToLayer(layers[Util.BoolToInt(isVisible)]));
		}
	}
}
