/// <summary>
/// Each member is a distinct bit, so positions combine with bitwise OR, for example Back|Left is 9.
/// </summary>
[System.Flags]
public enum RelativePosition
{
    Back = 1 << 0,
    Front = 1 << 1,
    Right = 1 << 2,
    Left = 1 << 3,
    Center = 1 << 4,
    Free = 1 << 5,
}
