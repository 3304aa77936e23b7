/*
 * Checks the touch-driven steering wheel, the tilt steering, the pedal and the gear stick on a
 * 1024 × 768 screen. A GUI camera with orthographic size 384 makes one world unit one pixel, and
 * Time.deltaTime is fixed at 0.02. Touch turns a world point into a screen point by adding the
 * screen centre (512, 384). Control<T> builds each control with an exSprite size and an
 * ObserverCollider bound to that camera. The wheel and gear helpers run one frame, then load a
 * level through the LevelManager that the constructor creates next to a PlayerInput.
 */
using UnityEngine;
using Xunit;

/// <summary>The driving controls on a GUI camera of one unit per pixel, the screen's centre at the origin.</summary>
public class DrivingControlsTests
{
	readonly Camera gui;
	readonly LevelManager level;

	public DrivingControlsTests()
	{
		Scene.New();
		Screen.width = 1024;
		Screen.height = 768;
		Time.deltaTime = 0.02f;
		// Input is accessed statically, so acceleration is reset here rather than carried over
		// from an earlier test.
		Input.acceleration = Vector3.zero;
		gui = new GameObject("GUI Camera", typeof(Camera)).GetComponent<Camera>();
		// 384 is half of the 768-pixel height, which gives one unit per pixel.
		gui.orthographicSize = 384;
		level = new GameObject("Level", typeof(LevelManager), typeof(PlayerInput)).GetComponent<LevelManager>();
	}

	T Control<T>(float width, float height) where T : Component
	{
		var go = new GameObject(typeof(T).Name, typeof(exSprite), typeof(ObserverCollider), typeof(T));
		go.GetComponent<exSprite>().width = width;
		go.GetComponent<exSprite>().height = height;
		go.GetComponent<ObserverCollider>().cam = gui;
		return go.GetComponent<T>();
	}

	/// <summary>One finger at this world point for a frame.</summary>
	static void Touch(float x, float y)
	{
		// The same fingerId on every call lets successive Touch calls form one continuing drag.
		Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(512 + x, 384 + y) } };
		Host.Frame();
	}

	static void Lift(int frames = 1)
	{
		// An empty touch array means the finger is lifted.
		Input.touches = new Touch[0];
		Host.Frame(frames);
	}

	SteeringWheelGUI Wheel(float timeLimit)
	{
		var wheel = Control<SteeringWheelGUI>(200, 200);
		wheel.cam = gui;
		Host.Frame();
		level.LoadLevel(new LevelSettings { timeLimit = timeLimit, timeThresholds = new float[] { 20, 40, 50 } });
		return wheel;
	}

	[Fact]
	public void DraggingTheWheelTurnsItLettingGoReturnsItAndTheGameEndZeroesIt()
	{
		var wheel = Wheel(60);
		// Up the right side is counter-clockwise: a left turn, so Value goes negative.
		for (int y = 0; y <= 60; y += 10) Touch(80, y);
		Host.Frame(20);
		Assert.InRange(wheel.Value, -1f, -0.1f);
		Assert.InRange(wheel.transform.localEulerAngles.z, 10f, 160f);
		Lift(300);
		// After 300 frames, 6 s at 0.02, the wheel must have eased back to within 0.001 of centre.
		Assert.InRange(wheel.Value, -0.001f, 0f);

		// A one-second level: the loop below runs frames until the game ends, and the value must
		// then be back near zero.
		level.LoadLevel(new LevelSettings { timeLimit = 1, timeThresholds = new float[] { 0.5f } });
		for (int y = 0; y <= 60; y += 10) Touch(80, y);
		Host.Frame(20);
		Assert.True(wheel.Value < -0.1f);
		while (level.IsGameStarted) Host.Frame();
		Assert.InRange(wheel.Value, -0.01f, 0f);
	}

	[Fact]
	public void WheelDropsAJumpOverTwentyFiveUnitsAndKeepsItsAnchor()
	{
		var wheel = Wheel(0);
		Touch(80, 0);
		// This touch lies 40 units above the last one, more than 25, so it is dropped and Value
		// stays zero.
		Touch(80, 40);
		Host.Frame(10);
		Assert.Equal(0f, wheel.Value);
		// Measured from where the finger came down, not from 40: the drag's first step, 20 units
		// up, turns left.
		Touch(80, 20);
		Host.Frame(10);
		Assert.True(wheel.Value < 0);
	}

	[Fact]
	public void TiltGivesTheFourthPowerEasedAndClamped()
	{
		var tilt = new GameObject("Tilt", typeof(SteeringAccelerometer)).GetComponent<SteeringAccelerometer>();
		Input.acceleration = new Vector3(0, -0.3f, 0);
		Host.Frame();
		// A -0.3 y tilt is eased in: one frame gives only a small positive value, and 500 frames
		// reach the steady value.
		Assert.InRange(tilt.Value, 0.001f, 0.05f);
		Host.Frame(500);
		// 0.3^4 × 36 = 0.2916, times 1 + 0.15 × (1 / 1.9 − 0.5) for the default sensitivity.
		Assert.Equal(0.2928, tilt.Value, 0.0005);
		Input.acceleration = new Vector3(0, 0.6f, 0);
		Host.Frame(500);
		// 0.6^4 × 36 = 4.67 lies far past the limit, so the value clamps to -1; a positive y
		// steers negative.
		Assert.Equal(-1, tilt.Value, 0.0005);
	}

	[Fact]
	public void PressingThePedalEasesItDownAndReleaseSnapsBack()
	{
		var pedal = Control<Pedal>(80, 120);
		Host.Frame();
		// The touch lands on the pedal's centre, screen point (512, 384).
		Touch(0, 0);
		Assert.InRange(pedal.Value, 0.01f, 0.1f);
		// The touch is held for 500 frames, so the value can ease all the way to one.
		Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(512, 384) } };
		Host.Frame(500);
		Assert.Equal(1f, pedal.Value, 0.001);
		// Fully pressed, the pedal's rendered height shrinks from 120 to 84, which is 70 %.
		Assert.Equal(84f, pedal.renderer.bounds.size.y, 0.1);
		Lift();
		// Lifting snaps the value and the height back at once, without easing.
		Assert.Equal(0f, pedal.Value);
		Assert.Equal(120f, pedal.renderer.bounds.size.y, 0.001);
	}

	/// <summary>A two-state stick on a 40 × 100 background: the 20-unit stick travels from -36.25 to 36.25.</summary>
	GearStick Gear(out exSpriteAnimation indicator)
	{
		var gear = Control<GearStick>(40, 100);
		gear.guiCamera = gui;
		gear.backgroundModel = gear.GetComponent<exSprite>();
		gear.stickModel = new GameObject("Stick", typeof(exSprite)).GetComponent<exSprite>();
		gear.stickModel.width = gear.stickModel.height = 20;
		gear.stickModel.transform.parent = gear.transform;
		var go = new GameObject("Indicator", typeof(exSpriteAnimation), typeof(GearIndicator));
		go.GetComponent<GearIndicator>().gearStick = gear;
		indicator = go.GetComponent<exSpriteAnimation>();
		Host.Frame();
		level.LoadLevel(new LevelSettings { timeLimit = 60, timeThresholds = new float[] { 20, 40, 50 } });
		return gear;
	}

	[Fact]
	public void TappingTheGearStickFlipsItAndDraggingSetsTheState()
	{
		exSpriteAnimation indicator;
		var gear = Gear(out indicator);
		int start = PlayerInput.Instance.gear;
		Assert.Equal(0, gear.State);

		// A tap near the stick's low end, at -36, flips state 0 to 1 and shifts PlayerInput's gear
		// up by one.
		Touch(0, -36);
		Lift();
		Assert.Equal(1, gear.State);
		Assert.Equal(start + 1, PlayerInput.Instance.gear);
		Assert.Equal(1, indicator.frame);
		Assert.Equal(36.25f, gear.stickModel.transform.position.y, 0.001);

		// A drag down from 36 in 20-unit steps (36, 16, -4, -24) keeps the 0.25 offset between the
		// stick at 36.25 and the first touch at 36, so the touch at -24 puts the stick at -23.75.
		for (int y = 36; y >= -24; y -= 20) Touch(0, y);
		Assert.Equal(-23.75f, gear.stickModel.transform.position.y, 0.001);
		// Releasing in the lower part settles state 0 with the stick at the low end, and the gear
		// shifts back down.
		Lift();
		Assert.Equal(0, gear.State);
		Assert.Equal(start, PlayerInput.Instance.gear);
		Assert.Equal(0, indicator.frame);
		Assert.Equal(-36.25f, gear.stickModel.transform.position.y, 0.001);
	}

	[Fact]
	public void GearStickDragIsClampedAndALevelLoadResetsIt()
	{
		exSpriteAnimation indicator;
		var gear = Gear(out indicator);
		Touch(0, -36);
		Lift();
		int gearAfterTap = PlayerInput.Instance.gear;

		Touch(0, 36);
		// The touches at 46 and 300 push past the top, and the stick is clamped at 36.25.
		Touch(0, 46);
		Touch(0, 300);
		Assert.Equal(36.25f, gear.stickModel.transform.position.y, 0.001);
		Lift();
		Assert.Equal(1, gear.State);
		// Dragging to the state the stick already holds must not shift again.
		Assert.Equal(gearAfterTap, PlayerInput.Instance.gear);

		// The reset shifts down, then the load shifts up again.
		level.LoadLevel(new LevelSettings { timeLimit = 60, timeThresholds = new float[] { 20, 40, 50 } });
		Assert.Equal(0, gear.State);
		Assert.Equal(0, indicator.frame);
		Assert.Equal(gearAfterTap, PlayerInput.Instance.gear);
		Assert.Equal(-36.25f, gear.stickModel.transform.position.y, 0.001);
	}
}
