/*
 * Drives LoopingAnimation, GameObjectMovementAnimation and ParticleSystemWrapper through
 * Host.Frame steps and checks the transforms and particle time they leave behind. Each test begins
 * by calling Scene.New() from the constructor. Looping() builds a star with rotation and scale
 * aspects on, and the first two tests share it. The movement test chains several Play overloads on
 * one component, so each later Play starts from the position the earlier one left.
 */
using UnityEngine;
using Xunit;

public class AnimationTests
{
	public AnimationTests() { Scene.New(); }

	static LoopingAnimation Looping()
	{
		var anim = new GameObject("star").AddComponent<LoopingAnimation>();
		anim.animationAspects = new AnimationAspects { animateRotation = true, animateScale = true };
		return anim;
	}

	[Fact]
	public void LoopingAnimationPulsesAndSwingsThenStopEasesBack()
	{
		var anim = Looping();
		anim.Play();
		Host.Frame(20);
		var t = anim.transform;
		Assert.True(anim.IsAnimating);
		// The scale must stay within 0.1 of one yet differ from one at three decimals, so a pulse
		// that never started fails here.
		Assert.InRange(t.localScale.x, 0.9f, 1.1f);
		Assert.NotEqual(1f, t.localScale.x, 3);
		Assert.NotEqual(0f, t.localEulerAngles.z, 1);
		// The z scale is expected to stay at exactly one while x pulses.
		Assert.Equal(1f, t.localScale.z);

		anim.Stop();
		Host.Frame(15);
		Assert.False(anim.IsAnimating);
		Assert.Equal(Vector3.one, t.localScale);
		// DeltaAngle folds the stored angle into the range -180 to 180, so a value such as
		// 359.9999 counts as zero just as 0 does.
		Assert.Equal(0f, Mathf.DeltaAngle(0, t.localEulerAngles.z), 3);
	}

	[Fact]
	public void LoopingAnimationRestartAndResetKeepTheRestingPose()
	{
		var anim = Looping();
		anim.Play();
		Host.Frame(7);
		// Playing again mid-loop must keep the resting pose captured by the first Play, not the
		// pulsed pose reached at frame 7.
		anim.Play();
		Assert.Equal(Vector3.one, anim.startScale);
		Assert.Equal(Vector3.zero, anim.startRotation);
		Host.Frame(7);
		anim.Reset();
		Assert.False(anim.IsAnimating);
		Assert.Equal(Vector3.one, anim.transform.localScale);
		// Further frames after Reset must leave the scale alone.
		Host.Frame(5);
		Assert.Equal(Vector3.one, anim.transform.localScale);
	}

	[Fact]
	public void MovementAnimationMovesByItsVectorAndToAWorldTarget()
	{
		var parent = new GameObject("parent").transform;
		parent.localPosition = new Vector3(10, 0, 0);
		var go = new GameObject("arrow");
		go.transform.parent = parent;
		var move = go.AddComponent<GameObjectMovementAnimation>();
		// The arrow should travel five units up in 0.2 s with an ease-out.
		move.animationParameters = new GameObjectMovementAnimation.AnimationParamters { time = 0.2f, movementVector = new Vector3(0, 5, 0), ease = Ease.EaseOut };

		move.Play();
		Host.Frame(3);
		Assert.True(move.IsPlaying);
		// After three frames the ease-out has moved past one unit but has not reached the end.
		Assert.InRange(go.transform.localPosition.y, 1f, 4.9f);
		Host.Frame(10);
		Assert.False(move.IsPlaying);
		Assert.Equal(new Vector3(0, 5, 0), go.transform.localPosition);

		// The target is a world point: with the parent at x = 10, world (10, 0, 3) must land at
		// local (0, 0, 3).
		move.Play(Vector3.zero, new Vector3(10, 0, 3));
		Host.Frame(12);
		Assert.Equal(new Vector3(0, 0, 3), go.transform.localPosition);

		move.Play(Vector3.zero, new Vector3(10, 9, 0));
		Host.Frame(2);
		// Reset after two frames returns the arrow to this Play's start, zero, and no motion
		// follows.
		move.Reset();
		Host.Frame(12);
		Assert.False(move.IsPlaying);
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		// With a time of zero the move completes inside Play, before any frame runs.
		move.Play(Vector3.zero, new Vector3(10, 9, 0), 0);
		Assert.Equal(new Vector3(0, 9, 0), go.transform.localPosition);
	}

	[Fact]
	public void ParticleWrapperPlaysAndStepsParticleTimeInRealTime()
	{
		var go = new GameObject("sparks", typeof(ParticleSystem), typeof(ParticleSystemWrapper));
		var particles = go.GetComponent<ParticleSystem>();
		particles.duration = 0.1f;
		particles.loop = false;
		Host.Frame();
		go.GetComponent<ParticleSystemWrapper>().Play();
		Assert.True(particles.isPlaying);
		Host.Frame(3);
		// Three frames give 0.06, so the particle time advances by 0.02 a frame.
		Assert.Equal(0.06f, particles.time, 3);
		Host.Frame(10);
		// A non-looping system stops at or just past its 0.1 duration.
		Assert.InRange(particles.time, 0.1f, 0.13f);
		var last = particles.time;
		Host.Frame(3);
		// Once stopped, the time no longer advances.
		Assert.Equal(last, particles.time);

		// A looping system starts over after its duration and keeps stepping.
		particles.loop = true;
		go.GetComponent<ParticleSystemWrapper>().Play();
		Host.Frame(20);
		last = particles.time;
		Host.Frame();
		// After 20 frames a looping system must have wrapped back inside its duration and still be
		// changing.
		Assert.InRange(particles.time, 0f, 0.13f);
		Assert.NotEqual(last, particles.time);
	}
}
