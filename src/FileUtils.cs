using System.IO;
using UnityEngine;

/// <summary>
/// Paths in the player's persistent data folder.
/// </summary>
public static class FileUtils
{
	/// <summary>
	/// The persistent data folder, ending with a separator.
	/// </summary>
	public static string DataPath {
		get { return Application.persistentDataPath + Path.DirectorySeparatorChar; }
	}

	public static void CreateDirectoryInDataPath(string relativePath)
	{
		Directory.CreateDirectory(DataPath + relativePath);
	}
}
