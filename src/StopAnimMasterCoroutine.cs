/// <summary>
/// Callback type that takes one integer ID and returns nothing.
/// </summary>
public delegate void StopAnimMasterCoroutine(int ID);
