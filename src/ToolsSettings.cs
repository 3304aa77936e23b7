using System;

/// <summary>
/// Base of the settings that the project's tools keep as assets.
/// </summary>
[Serializable]
public class ToolsSettings
{
}
