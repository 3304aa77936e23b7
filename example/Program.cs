// The example plays the host's part: it points the Unity stand-in at src/ (Unity's Assets/),
// builds the objects that a scene file would hold, runs frames and prints what happened.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main()
	{
		var root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "src", "Game.csproj"))) root = Path.GetDirectoryName(root);
		Application.dataPath = Path.Combine(root, "src");

		var product = new InappProduct { productIdentifier = "unlock_all", title = "Unlock all", price = "0.99", formattedPrice = "$0.99", currencyCode = "USD" };
		Debug.Log(product);

		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		var scores = LevelScoreManager.Instance;
		if (scores.LoadModeScores(GameMode.Standard, GameDifficulty.Normal, VehicleType.Tank) == null)
			scores.InitModeScoreData(GameMode.Standard, GameDifficulty.Normal, VehicleType.Tank);
		scores.UnlockLevel(GameMode.Standard, GameDifficulty.Normal, VehicleType.Tank, "Docks");
		foreach (var level in scores.LoadModeScores(GameMode.Standard, GameDifficulty.Normal, VehicleType.Tank))
			Debug.Log(level.levelName + " " + level.levelState);
		scores.UnlockAllLevels();
		Debug.Log("After UnlockAllLevels, locked: " + scores.LoadModeScores(GameMode.Standard, GameDifficulty.Normal, VehicleType.Tank).FindAll(l => l.levelState == LevelState.Locked).Count);
		Directory.Delete(Application.persistentDataPath, true);

		Host.Frame(10);
		Debug.Log("Ran 10 frames, " + Time.time.ToString("F2") + " s");
	}
}
