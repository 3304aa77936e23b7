/// <summary>
/// Three vehicle kinds with implicit values Tank 0, Monster 1, Pickup 2.
/// </summary>
public enum VehicleType
{
	Tank, Monster, Pickup
}
