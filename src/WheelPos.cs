/// <summary>
/// SELECT_WHEEL_POSITION is zero, and the four wheel corners take the values 1 through 4.
/// </summary>
public enum WheelPos : int
{
    SELECT_WHEEL_POSITION = 0,
    FRONT_LEFT = 1,
    FRONT_RIGHT = 2,
    REAR_LEFT = 3,
    REAR_RIGHT = 4
}
