/// <summary>
/// The callbacks of the plugin manager and its providers.
/// </summary>
public delegate void AdAction();
public delegate void AdActionString(string value);
public delegate void AdActionInt(int value);
public delegate void AdActionTwoStrings(string first, string second);
