// The example plays the host's part: it points the Unity stand-in at src/ (Unity's Assets/),
// builds the objects that a scene file would hold, runs frames and prints what happened.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		var root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "src", "Game.csproj"))) root = Path.GetDirectoryName(root);
		Application.dataPath = Path.Combine(root, "src");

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

		Drive(clock);
		Ads(Array.IndexOf(args, "android") >= 0);
		Adapters();
	}

	/// <summary>The next level, with the driving controls on a GUI camera of one unit per pixel (screen centre at the origin).</summary>
	static void Drive(LevelManager level)
	{
		var gui = new GameObject("GUI Camera", typeof(Camera)).GetComponent<Camera>();
		gui.orthographicSize = Screen.height / 2f;
		level.gameObject.AddComponent<PlayerInput>();
		var wheel = Control<SteeringWheelGUI>("Wheel", -350, -200, 200, 200, gui);
		wheel.cam = gui;
		var pedal = Control<Pedal>("Pedal", 400, -250, 80, 120, gui);
		var gear = Control<GearStick>("GearStick", 250, -200, 40, 100, gui);
		gear.guiCamera = gui;
		gear.backgroundModel = gear.GetComponent<exSprite>();
		gear.stickModel = new GameObject("Stick", typeof(exSprite)).GetComponent<exSprite>();
		gear.stickModel.width = gear.stickModel.height = 20;
		gear.stickModel.transform.parent = gear.transform;
		var indicator = new GameObject("GearIndicator", typeof(exSpriteAnimation), typeof(GearIndicator));
		indicator.GetComponent<GearIndicator>().gearStick = gear;
		var tilt = new GameObject("Tilt", typeof(SteeringAccelerometer)).GetComponent<SteeringAccelerometer>();
		Host.Frame();
		level.LoadLevel(new LevelSettings { timeLimit = 60, timeThresholds = new float[] { 20, 40, 50 } });

		// Finger 1 presses the pedal; finger 2 grabs the wheel's right side and drags up 10 px a frame.
		Input.acceleration = new Vector3(0, -0.3f, 0);
		for (int i = 0; i < 20; i++)
		{
			Touch(new Vector2(912, 134), new Vector2(242, 184 + 10 * Math.Min(i, 8)));
			Host.Frame();
			if (i % 5 == 4)
				Debug.Log(string.Format("Frame {0}: pedal {1:F2} (height {2:F0}), wheel {3:F2}, tilt {4:F2}, clock {5:F1} s", i + 1, pedal.Value, pedal.renderer.bounds.size.y, wheel.Value, tilt.Value, level.ElapsedTime));
		}
		Touch();
		Input.acceleration = Vector3.zero;
		Host.Frame(10);
		Debug.Log(string.Format("Released: pedal {0:F2}, wheel {1:F2}, tilt {2:F2}", pedal.Value, wheel.Value, tilt.Value));
		wheel.gameObject.active = tilt.gameObject.active = false;

		// A tap on the gear stick flips it to the other end; a drag from top to bottom brings it back.
		var anim = indicator.GetComponent<exSpriteAnimation>();
		Debug.Log("Gear state " + gear.State + ", indicator frame " + anim.frame + ", stick at y " + gear.stickModel.transform.position.y);
		Touch(new Vector2(762, 184));
		Host.Frame();
		Touch();
		Host.Frame();
		Debug.Log("Tapped: gear state " + gear.State + ", indicator frame " + anim.frame + ", stick at y " + gear.stickModel.transform.position.y);
		for (int y = 224; y >= 144; y -= 20)
		{
			Touch(new Vector2(762, y));
			Host.Frame();
		}
		Debug.Log("Dragging: stick at y " + gear.stickModel.transform.position.y);
		Touch();
		Host.Frame();
		Debug.Log("Dragged down: gear state " + gear.State + ", indicator frame " + anim.frame + ", stick at y " + gear.stickModel.transform.position.y + ", player gear " + PlayerInput.Instance.gear);
	}

	/// <summary>
	/// The plugin manager in the editor, or on Android with "android" on the command line: a banner, an
	/// ad closed after a few frames, a popup click. On Android the networks' and the popup's answers come
	/// by the messages their SDKs send.
	/// </summary>
	static void Ads(bool android)
	{
		if (android) Application.platform = RuntimePlatform.Android;
		PluginManager.PluginManagerIsReadyEvent += () => Debug.Log("Plugin manager ready");
		PluginManager.EndOfAdEvent += () => Debug.Log("Ad ended");
		PluginManager.PopupButtonClickEvent += button => Debug.Log("Popup button clicked: " + button);
		new GameObject("PluginManager", typeof(PluginManager));
		Host.Frame();
		var manager = (PlatformPluginManager)UnityEngine.Object.FindObjectOfType(typeof(PlatformPluginManager));
		manager.ShowBanner(new BannerParameters { position = BannerPosition.bottom_center });
		Host.Frame();
		Debug.Log("On screen: " + string.Join(", ", GUI.drawn));
		manager.ShowAd();
		Host.Frame(3);
		Debug.Log("On screen: " + string.Join(", ", GUI.drawn));
		if (android) ((AndroidRevmobProvider)UnityEngine.Object.FindObjectOfType(typeof(AndroidRevmobProvider))).UserClosedTheAd("Fullscreen");
		GUI.pressedButton = "Close";
		Host.Frame(2);
		Debug.Log("On screen: " + string.Join(", ", GUI.drawn));
		manager.ShowPopup("Rate us", "Do you like the game?", new[] { "Later", "Rate" });
		Host.Frame();
		if (android) ((Component)UnityEngine.Object.FindObjectOfType(typeof(AndroidEtceteraProvider))).SendMessage("alertButtonClicked", "Rate");
		GUI.pressedButton = "Rate";
		Host.Frame();
	}

	/// <summary>Adapters on their SDK stand-ins, reading the plugin manager's local parameters: a RevMob banner on
	/// this screen (an iPad's), a StoreKit purchase that the store answers unpaid, a Propeller match reported once.</summary>
	static void Adapters()
	{
		var revmob = new GameObject("RevMobProvider", typeof(IOSRevmobProvider)).GetComponent<IOSRevmobProvider>();
		revmob.Initialize(new[] { "revmob-app-id" });
		revmob.ShowBanner(BannerPosition.bottom_center);
		var store = new GameObject("StoreKitProvider", typeof(StoreKitProvider)).GetComponent<StoreKitProvider>();
		store.PurchaseFailEvent += key => Debug.Log("Purchase failed: " + key + ", bought: " + store.IsInappBought(key));
		store.Initialize();
		store.BuyInapp("TEST_INAPP");
		var propeller = new GameObject("PropellerSDKProvider", typeof(PropellerSDKProvider)).GetComponent<PropellerSDKProvider>();
		propeller.Initialize();
		propeller.SdkCompletedWithMatch(new System.Collections.Generic.Dictionary<string, string> { { "matchID", "m1" }, { "tournamentID", "t1" } });
		Debug.Log("Match result reported: " + propeller.LaunchPropellerAferMatch(1234) + ", again: " + propeller.LaunchPropellerAferMatch(1234));
	}

	static T Control<T>(string name, float x, float y, float width, float height, Camera cam) where T : Component
	{
		var go = new GameObject(name, typeof(exSprite), typeof(ObserverCollider), typeof(T));
		go.transform.position = new Vector3(x, y, 0);
		go.GetComponent<exSprite>().width = width;
		go.GetComponent<exSprite>().height = height;
		go.GetComponent<ObserverCollider>().cam = cam;
		return go.GetComponent<T>();
	}

	/// <summary>Puts fingers 1, 2, ... on the screen at these points, or none.</summary>
	static void Touch(params Vector2[] points)
	{
		Input.touches = new Touch[points.Length];
		for (int i = 0; i < points.Length; i++) Input.touches[i] = new Touch { fingerId = i + 1, position = points[i] };
	}
}
