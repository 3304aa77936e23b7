/*
 * Builds HUD pieces by hand: a steady time bar with a pulsing star, message labels, a star
 * progress bar, credits, and a car with trigger colliders. It checks them after
 * LevelManager.LoadLevel and Host.Frame steps. Hud() wires the steady bar and a
 * MessageDisplayManager with one bubble and one label, then runs a frame before any level is
 * loaded. Load wraps LoadLevel with a time limit and thresholds. Drive adds a car turned
 * backwards, an EndGame trigger and one waypoint before calling Hud. Roll sets up a credits roll
 * and opens its menu through MenuManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The HUD as a level scene holds it: the clock, the time bars, the messages, the car, the credits.</summary>
public class HudTests
{
	readonly LevelManager level;
	/// <summary>
	/// These are set by Hud(), and only the tests that call Hud read them.
	/// </summary>
	ProgressBarSteady steady;
	MessageLabel bubble, label;

	public HudTests() { Scene.New(); level = Make<LevelManager>("level"); }

	static T Make<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static exSprite Sprite(string name, Transform parent, float width)
	{
		var sprite = Make<exSprite>(name, parent);
		sprite.width = width;
		sprite.height = 10;
		return sprite;
	}

	static MessageLabel Label(string name)
	{
		var font = Make<exSpriteFont>(name);
		var label = font.gameObject.AddComponent<MessageLabel>();
		label.spriteFont = font;
		// Each label gets one 20-wide warning icon as a child; the penalty test expects it 25
		// units left of the label.
		label.icons = new[] { Sprite("warning", font.transform, 20).gameObject };
		return label;
	}

	void Hud()
	{
		steady = Make<ProgressBarSteady>("steady");
		steady.transform.position = new Vector3(100, 300, 0);
		// The bar sprite is 100 wide at (100, 300); the tests expect the penalty label at x 110
		// and the star at x 150.
		steady.bar = Sprite("bar", steady.transform, 100).transform;
		steady.star = Make<exSpriteAnimation>("star", steady.transform);
		steady.star.gameObject.AddComponent<LoopingAnimation>().animationAspects.animateScale = true;
		steady.starHighlight = Sprite("highlight", steady.star.transform, 10);
		var display = Make<MessageDisplayManager>("messages");
		display.bubble = bubble = Label("bubble");
		display.labels = new[] { label = Label("label") };
		Make<MessageManager>("messageManager");
		Host.Frame();
	}

	void Load(float limit, params float[] thresholds) { level.LoadLevel(new LevelSettings { timeLimit = limit, timeThresholds = thresholds }); }

	[Fact]
	public void PenaltyShowsMinusFiveSecondsRightOfTheSteadyBar()
	{
		Hud();
		Load(60, 20, 40, 50);
		// A 5 s penalty must show "-5s" in red at (110, 300, -1) with the icon on; both are hidden
		// again within 105 frames.
		level.ApplyTimePenalty(5);
		Assert.Equal("-5s", label.spriteFont.text);
		Assert.Equal(new Vector3(110, 300, -1), label.transform.position);
		Assert.True(label.renderer.enabled);
		Assert.Equal(Color.red, label.spriteFont.topColor);
		Assert.True(label.icons[0].active);
		Assert.Equal(-25f, label.icons[0].transform.localPosition.x);
		Host.Frame(105);
		Assert.False(label.renderer.enabled);
		Assert.False(label.icons[0].active);
	}

	[Fact]
	public void TimeoutShowsTheGameOverBubble()
	{
		Hud();
		Load(1, 0.5f, 0.8f);
		// 55 frames are enough to run out the one-second limit and end the game.
		Host.Frame(55);
		Assert.False(level.IsGameStarted);
		Assert.Equal("Game Over. Out of time.", bubble.spriteFont.text);
		Assert.True(bubble.renderer.enabled);
	}

	Car car;
	GameObject endTrigger, waypoint;

	void Drive()
	{
		car = Make<Car>("car");
		// Turned 180° about y, so the car faces backwards along the course.
		car.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// The EndGame tag marks this trigger as the finish.
		endTrigger = new GameObject("end", typeof(Collider)) { tag = "EndGame" };
		waypoint = new GameObject("waypoint", typeof(Collider));
		Make<WaypointManager>("waypoints").waypoints = new[] { waypoint.transform };
		Hud();
		Load(60, 20, 40);
	}

	/// <summary>
	/// Calls the car's OnTriggerEnter handler directly with the trigger's collider, with no physics
	/// step.
	/// </summary>
	void Enter(GameObject trigger) { car.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>()); }

	[Fact]
	public void EnteringTheEndBackwardsAfterAllWaypointsSaysTurnAround()
	{
		Drive();
		Enter(waypoint);
		Enter(endTrigger);
		Assert.Equal("Turn around!", bubble.spriteFont.text);
	}

	[Fact]
	public void WarningTimerBlocksASecondBubbleUntilItRunsOut()
	{
		Drive();
		// Reaching the end before the waypoint shows the complete-the-course warning, which starts
		// the warning timer.
		Enter(endTrigger);
		Assert.Equal("Complete the\ncourse first!", bubble.spriteFont.text);
		Enter(waypoint);
		Enter(endTrigger);
		// While that timer runs, a second bubble is refused even though the waypoint has now been
		// passed.
		Assert.Equal("Complete the\ncourse first!", bubble.spriteFont.text);
		// After 201 frames the timer has run out, so the turn-around message can show.
		Host.Frame(201);
		Enter(endTrigger);
		Assert.Equal("Turn around!", bubble.spriteFont.text);
		// Facing forwards, entering the end 210 frames later brings no new message, and the bubble
		// has hidden.
		car.transform.localRotation = Quaternion.identity;
		Host.Frame(210);
		Enter(endTrigger);
		Assert.Equal("Turn around!", bubble.spriteFont.text);
		Assert.False(bubble.renderer.enabled);
	}

	[Fact]
	public void StarBarDrainsAndPopsItsStarsInOrder()
	{
		var bar = Make<ProgressBar>("stars");
		bar.bar = new GameObject("bar").transform;
		bar.stars = new[] { Make<exSpriteAnimation>("1"), Make<exSpriteAnimation>("2"), Make<exSpriteAnimation>("3") };
		Host.Frame();
		// Limit 4 with thresholds 1, 2 and 3: the stars must pop in order, the first by frame 70,
		// the second by frame 120, and the third is scaling above one by frame 160.
		Load(4, 1, 2, 3);
		Host.Frame(70);
		Assert.Equal(0.533f, bar.bar.localScale.x, 2);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(bar.stars, s => s.playing));
		// The first star's scale is back at one after its pop.
		Assert.Equal(Vector3.one, bar.stars[0].transform.localScale);
		Host.Frame(50);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(bar.stars, s => s.playing));
		Host.Frame(40);
		Assert.True(bar.stars[2].transform.localScale.x > 1);
	}

	[Fact]
	public void SteadyBarWarnsBeforeItsThresholdAndTurnsTheStarOffAfter()
	{
		Hud();
		Load(60, 2, 6, 10);
		var star = steady.star;
		var pulse = star.GetComponent<LoopingAnimation>();
		Assert.Equal(150f, star.transform.position.x);
		Assert.Equal(1, star.frame);
		// At frame 110 the threshold is near, so the star pulses and its highlight shows.
		Host.Frame(110);
		Assert.True(pulse.IsAnimating);
		Assert.True(steady.starHighlight.color.a > 0);
		// By frame 320 the threshold has passed: the pulse stops, the star shows frame 0 and the
		// highlight is fully transparent.
		Host.Frame(210);
		Assert.False(pulse.IsAnimating);
		Assert.Equal(0, star.frame);
		Assert.Equal(0f, steady.starHighlight.color.a);
		// The expected scale is 53.6 / 54 × 0.5, about 0.496.
		Assert.Equal(53.6f / 54 * 0.5f, steady.bar.localScale.x, 2);
	}

	[Fact]
	public void SteadyBarHidesForInfiniteTimeAndANegativeFirstThreshold()
	{
		Hud();
		// A time limit of 0, for infinite time, hides the steady bar, and so does a negative first
		// threshold.
		Load(0, 2, 6);
		Assert.False(steady.gameObject.active);
		Load(60, -1, 6);
		Assert.False(steady.gameObject.active);
		// A penalty while the bar is hidden still shows its message.
		level.ApplyTimePenalty(5);
		Assert.Equal("-5s", label.spriteFont.text);
		Load(60, 2, 6);
		Assert.True(steady.gameObject.active);
	}

	Credits credits;
	Menu menu;

	exSpriteFont[] Roll(float speed, params float[] ys)
	{
		var menus = Make<MenuManager>("menus");
		menu = Make<Menu>("Credits");
		credits = Make<Credits>("credits");
		// A 100 × 100 visible area with a 20-unit hiding distance; the fade test checks the alphas
		// this produces.
		credits.visibleArea = new Vector2(100, 100);
		credits.hidingDistance = 20;
		credits.creditsSpeed = speed;
		credits.parent = new GameObject("roll").transform;
		credits.parent.parent = credits.transform;
		var lines = ys.Select(y => Make<exSpriteFont>("line", credits.parent)).ToArray();
		for (int i = 0; i < ys.Length; i++) { lines[i].text = "Name"; lines[i].transform.localPosition = new Vector3(0, ys[i], 0); }
		Host.Frame();
		menus.OpenMenu(menu);
		return lines;
	}

	/// <summary>
	/// Alphas are rounded to three decimals so eased values can be compared exactly.
	/// </summary>
	static float[] Alphas(exSpriteFont[] lines) { return lines.Select(l => (float)System.Math.Round(l.topColor.a, 3)).ToArray(); }

	[Fact]
	public void CreditsRollOnTheCreditsMenuAndStopAfterTheLastLine()
	{
		// Speed 100 with lines at 0, -30 and -60.
		var lines = Roll(100, 0, -30, -60);
		Host.Frame(25);
		Assert.Equal(0f, credits.parent.localPosition.y, 3);
		// After 25 frames the roll still sits at 0, and the alphas fall off downwards: 1, 0.5 and
		// 0.
		Assert.Equal(new[] { 1f, 0.5f, 0f }, Alphas(lines));
		Host.Frame(60);
		// After 85 frames the roll has stopped at 102 and every line has faded out.
		Assert.Equal(102f, credits.parent.localPosition.y, 3);
		Assert.Equal(new[] { 0f, 0f, 0f }, Alphas(lines));
		MenuManager.Instance.CloseMenu(menu);
		// The expected -50 equals minus half of the 100-unit visible height.
		Assert.Equal(-50f, credits.parent.localPosition.y);
	}

	[Fact]
	public void CreditsFadeLinesInBandsAtBothEdges()
	{
		// Speed 0 keeps the lines in place, so only their position sets the fade.
		var lines = Roll(0, 95, 85, 50, 15, -15);
		Host.Frame();
		// Alphas by y: 95 gives 0, 85 gives 0.25, 50 gives 1, 15 gives 0.25 and -15 gives 0.
		Assert.Equal(new[] { 0f, 0.25f, 1f, 0.25f, 0f }, Alphas(lines));
		// The top and bottom colours must carry the same alpha.
		Assert.Equal(lines[4].topColor.a, lines[4].botColor.a);
	}

	[Fact]
	public void CreditLaysOutItsTitleAndNamesAndItsBoundsEncloseThem()
	{
		var credit = Make<Credit>("credit");
		credit.title = Make<exSpriteFont>("title", credit.transform);
		credit.person = Make<exSpriteFont>("person");
		credit.lineSpacing = 5;
		// A title and two names with spacing 5: the third line sits at y -50.
		credit.Data = new CreditData("Code", new[] { "Ann", "Bob" });
		Assert.Equal(new[] { "Code", "Ann", "Bob" }, credit.Lines.Select(l => l.text));
		Assert.Equal(-50f, credit.Lines[2].transform.position.y);
		// The bounds are 40 wide and 70 tall around centre -25, so they run from 10 down to -60 in
		// y.
		Assert.Equal(new Vector3(0, -25, 0), credit.Bounds.center);
		Assert.Equal(new Vector3(40, 70, 0), credit.Bounds.size);
		credit.Data = new CreditData("Art", new[] { "Cy" });
		// A one-name credit leaves exactly two lines, so lines from the earlier data are not kept.
		Assert.Equal(2, credit.Lines.Count);
	}

	[Fact]
	public void SteeringOptionsActivateOneModeAndShowTheGearSticksForManualDrive()
	{
		var options = Make<SteeringOptionsManager>("options");
		var wheel = new GameObject("wheel");
		var tilt = new GameObject("tilt");
		tilt.transform.parent = options.transform;
		var knob = new GameObject("knob");
		// The knob is a child of a GearStick that sits under the tilt mode.
		knob.transform.parent = Make<GearStick>("stick", tilt.transform).transform;
		options.steeringModes = new[] { wheel, tilt };
		var car = Make<Car>("car");
		// Manual drive sets the car's manual gearbox and puts the gear stick's child on the GUI
		// layer; automatic moves it to GUIInvisible.
		options.DrivetrainManual = true;
		Assert.True(car.ManualGearBox);
		Assert.Equal(LayerMask.NameToLayer("GUI"), knob.layer);
		// Mode 1 activates tilt and deactivates the wheel.
		options.SetSteeringMode(1);
		Assert.False(wheel.active);
		Assert.True(tilt.active);
		options.DrivetrainManual = false;
		Assert.False(car.ManualGearBox);
		Assert.Equal(LayerMask.NameToLayer("GUIInvisible"), knob.layer);
	}
}
