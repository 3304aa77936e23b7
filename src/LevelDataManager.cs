using System;
using UnityEngine;

/// <summary>
/// The shipped level lists: a text asset per mode in Resources/Levels, one level name a line.
/// </summary>
public class LevelDataManager
{
	readonly string levelListPath = "Levels/";

	static LevelDataManager instance;
	public static LevelDataManager Instance {
		get {
			if (instance == null)
				instance = new LevelDataManager();
			return instance;
		}
	}

	public string[] GetLevelList(GameMode gameMode)
	{
		TextAsset list = Resources.Load(levelListPath + gameMode.ToString()) as TextAsset;
		return list.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}
}
