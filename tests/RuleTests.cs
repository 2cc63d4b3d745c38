/*
 * Checks the numbers the game's rules turn on, mostly at the edge of each range, using the same
 * GameTest helpers. Level unlocking, saved progress, gear changes, speed bands, track recycling,
 * timer text, per-finger touches, the steering limit and button art are each tested with worked
 * values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, at their edges.</summary>
public class RuleTests : GameTest
{
	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 2)]
	[InlineData(4, 3)]
	[InlineData(5, 4)]
	[InlineData(6, 5)]
	public void LevelsOpenAtProgressOneAboveThem(int progress, int highestOpen)
	{
		// Example: progress 3 opens levels 1 and 2 and draws 7 locks. Clicking level 2 then loads
		// scene 3.
		Open("levels", progress);
		int[] open = Enumerable.Range(1, 9).Where(n => Engine.Gui.Any(c => c.Kind == "Button" && c.Image == $"level{n}-button-normal")).ToArray();
		Assert.Equal(Enumerable.Range(1, highestOpen), open);
		Assert.Equal(9 - highestOpen, Engine.Gui.Count(c => c.Image == "lock"));
		Click($"level{highestOpen}-button-normal");
		Assert.Equal(highestOpen + 1, Application.loadedLevel);
	}

	[Theory]
	[InlineData(1, 5, 5)]
	[InlineData(5, 0, 6)]
	public void ProgressSavesTheNextSceneKeptWhenHigherAtMostSix(int level, int progress, int saved)
	{
		// Level 1 would save 3, but the stored 5 is higher and is kept. Level 5 would save 7,
		// which is capped at 6.
		Open("level" + level, progress);
		Play("push Car 0 0 40", "frames 150");
		Assert.True(IsDrawn("level_completed_dialougbox"));
		Assert.Equal(saved, PlayerPrefs.GetInt("HighestLevelAchieved"));
	}

	[Fact]
	public void PlayerShiftsGearsUpAndDown()
	{
		Open("endless");
		Player player = Get<Player>("Player");
		// Engine rpm is half the back wheel's rpm times the ratio; each shift lands between 1000 and 3000.
		Play("push Player 0 0 110", "frames");
		Assert.Equal(1, player.CurrentGear);
		Play("push Player 0 0 40", "frames");
		Assert.Equal(0, player.CurrentGear);
	}

	[Theory]
	[InlineData(9, 10)]
	[InlineData(11, 7)]
	[InlineData(21, 4)]
	[InlineData(34, 2)]
	[InlineData(51, 1)]
	public void PlayerSteeringNarrowsWithSpeed(int speed, float steerAngle)
	{
		// The speeds lie just past each band's edge, as three times the speed: 27, 33, 63, 102, 153.
		Open("endless");
		Play("axis Horizontal 1", $"push Player 0 0 {speed}", "frames 2");
		Assert.Equal(steerAngle, Get<Player>("Player").FrontWheel.steerAngle);
	}

	[Fact]
	public void PlayerMovesTheTrackBehindItAheadInTurn()
	{
		Open("endless");
		// The six pieces are 100 apart. After 200 frames, tracks 1 and 2 have jumped ahead to 600
		// and 700, and the rest keep their places.
		Play("push Player 0 0 100", "frames 200");
		float[] z = Enumerable.Range(1, 6).Select(i => Find("track" + i).transform.position.z).ToArray();
		Assert.Equal(new[] { 600f, 700f, 200f, 300f, 400f, 500f }, z);
	}

	[Fact]
	public void TimerPadsSecondsUnderTen()
	{
		Open("level2");
		// Level 2 after 1225 frames shows 2:05. Level 1 after 5525 frames shows 0:09 and has not
		// failed yet.
		Play("frames 1225");
		Assert.Contains(Engine.Gui, c => c.Text == "2:05");
		Open("level1");
		Play("frames 5525");
		Assert.Contains(Engine.Gui, c => c.Text == "0:09");
		Assert.False(IsDrawn("level-failed-dialog"));
	}

	[Fact]
	public void LiftedFingerUndoesOnlyWhatItStarted()
	{
		Open("level1");
		// Finger 1 drives and finger 2 brakes. Lifting one finger must leave the other finger's
		// effect in place.
		Touch(1, "race-off");
		Touch(2, "brakes-off");
		Assert.Equal(100f, Car.FrontLeftWheel.brakeTorque);
		Assert.True(Car.FrontLeftWheel.motorTorque > 0f);
		Play("release 2", "frames 2");
		Assert.Equal(0f, Car.FrontLeftWheel.brakeTorque);
		Assert.True(Car.FrontLeftWheel.motorTorque > 0f);
		Play("release 1", "frames 2");
		Assert.Equal(0f, Car.FrontLeftWheel.motorTorque);
	}

	[Fact]
	public void SteeringWheelStopsAtMaximumAngleAndReturns()
	{
		Open("level1");
		(float dx, float dy)[] round = { (0f, -80f), (80f, 0f), (0f, 80f), (-80f, 0f) };
		// Seven quarter turns would reach 630, but the angle stops at 500 with xAxis at 3.
		for (int step = 0; step < 7; step++)
			Touch(1, "Steering", round[step % 4].dx, round[step % 4].dy);
		Assert.Equal(500f, Car.wheelAngle);
		Assert.Equal(3f, PlayerCar_Script.xAxis);
		// Once released, the wheel gives back 300 in 50 frames. It then stops at 0 and does not
		// overshoot.
		Play("release 1", "frames 50");
		Assert.Equal(200f, Car.wheelAngle, 0.1f);
		Play("frames 50");
		Assert.Equal(0f, Car.wheelAngle);
	}

	[Theory]
	[InlineData("main-menu")]
	[InlineData("vehicles")]
	[InlineData("level1")]
	[InlineData("levels")]
	[InlineData("endless")]
	public void SceneDrawsWithAllItsArt(string scene)
	{
		Open(scene);
		Play("frames");
		Assert.NotEmpty(Engine.Gui);
		// Every button and toggle the scene draws must name an image.
		Assert.All(Engine.Gui.Where(c => c.Kind == "Button" || c.Kind == "Toggle"), c => Assert.False(string.IsNullOrEmpty(c.Image)));
	}
}
