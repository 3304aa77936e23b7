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

		// The HUD: the level clock, the steady time bar and the messages; a time penalty, then a timeout.
		exSprite Sprite(string name, Transform parent)
		{
			var sprite = new GameObject(name, typeof(exSprite)).GetComponent<exSprite>();
			sprite.transform.parent = parent;
			sprite.width = 100;
			sprite.height = 10;
			return sprite;
		}
		MessageLabel Label(string name)
		{
			var label = new GameObject(name, typeof(exSpriteFont), typeof(MessageLabel)).GetComponent<MessageLabel>();
			label.spriteFont = label.GetComponent<exSpriteFont>();
			label.icons = new[] { Sprite("WarningIcon", label.transform).gameObject };
			return label;
		}
		var clock = new GameObject("LevelManager").AddComponent<LevelManager>();
		var timeBar = new GameObject("TimeBar").AddComponent<ProgressBarSteady>();
		timeBar.bar = Sprite("Bar", timeBar.transform).transform;
		timeBar.star = new GameObject("Star", typeof(exSpriteAnimation), typeof(LoopingAnimation)).GetComponent<exSpriteAnimation>();
		timeBar.starHighlight = Sprite("StarHighlight", timeBar.star.transform);
		var messages = new GameObject("MessageDisplayManager").AddComponent<MessageDisplayManager>();
		messages.bubble = Label("Bubble");
		messages.labels = new[] { Label("Message") };
		new GameObject("MessageManager", typeof(MessageManager));
		Host.Frame();
		clock.LoadLevel(new LevelSettings { timeLimit = 10, timeThresholds = new[] { 3f, 6f } });
		Host.Frame(50);
		clock.ApplyTimePenalty(2);
		Debug.Log("Time bar " + timeBar.bar.localScale.x.ToString("F2") + ", message " + messages.labels[0].spriteFont.text + " at " + messages.labels[0].transform.position);
		Host.Frame(400);
		Debug.Log("Time bar " + timeBar.bar.localScale.x.ToString("F2") + ", bubble: " + messages.bubble.spriteFont.text);

		Host.Frame(10);
		Debug.Log("Ran 10 frames, " + Time.time.ToString("F2") + " s");
	}
}
