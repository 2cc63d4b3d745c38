/*
 * Drives each game scene through GameTest's helpers and checks what the player would see or hear.
 * Open loads a scene. Click, Touch and Play feed it input and frames. The asserts then read the
 * drawn GUI, the engine log, scene objects and static game fields. Static fields such as
 * MainMenu.isMenuAds, MainMenu.Is_sound_mute and SmoothFollow.vehicle_index are set before Open,
 * so the scene reads them when it starts. Logged counts log lines with the given text, so its
 * expected numbers show how many times a sound or ad fired during the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of JOBS.md, in its order.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		Open("main-menu");
		// The first click mutes, so the share click that follows adds no menu_click line. The
		// second click unmutes, so the next share click adds exactly one.
		Click("sound-btn-normal");
		Assert.True(IsDrawn("sound-btn-mute"));
		Click("share-btn-normal");
		Assert.Equal(0, Logged("sound: menu_click"));
		Click("sound-btn-normal");
		Click("share-btn-normal");
		Assert.Equal(1, Logged("sound: menu_click"));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreens()
	{
		Open("main-menu");
		// Each menu button is checked in turn: share plays the click sound, more games logs a
		// store URL, vehicle opens the vehicles scene, and play opens levels once the menu is
		// reopened.
		Click("share-btn-normal");
		Assert.Equal(1, Logged("sound: menu_click"));
		Click("moregames-btn-normal");
		Assert.Contains(Engine.Log, l => l.StartsWith("url: https://play.google.com/store"));
		Click("vehicle-btn-normal");
		Assert.Equal("vehicles", Scene);
		Open("main-menu");
		Click("play-btn-normal");
		Assert.Equal("levels", Scene);
	}

	[Fact]
	public void ExitDialogOpensShutsAndQuits()
	{
		Open("main-menu");
		// Escape toggles the quit dialog open and shut. "No" shuts it without quitting, and only
		// "yes" sets QuitAsked.
		Play("key Escape", "frames");
		Assert.True(IsDrawn("quit_dialougbox"));
		Play("key Escape", "frames");
		Assert.False(IsDrawn("quit_dialougbox"));
		Play("key Escape", "frames");
		Click("no_btn_normal");
		Assert.False(IsDrawn("quit_dialougbox"));
		Play("key Escape", "frames");
		Click("yes_btn_normal");
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void FirstMenuVisitLoadsTheDisplayAd()
	{
		// The menu is visited twice, first by Open and then on the way back from levels, yet only
		// one display-ad load is logged.
		MainMenu.isMenuAds = true;
		Open("main-menu");
		Play("load levels", "load main-menu", "frames");
		Assert.Equal(1, Logged("ad: display ad loaded"));
	}

	[Fact]
	public void LevelsScreenLocksAndLoads()
	{
		// At progress 3 only levels 1 and 2 are open. Clicking level 3 keeps the levels scene,
		// while level 2 shows the loading art and starts.
		Open("levels", progress: 3);
		Assert.True(IsDrawn("lock"));
		Click("level3-button-normal");
		Assert.Equal("levels", Scene);
		Click("level2-button-normal");
		Assert.True(IsDrawn("loading_1"));
		Assert.Equal("level2", Scene);
		BackAndEscapeOpenMainMenu("levels");
	}

	[Fact]
	public void VehicleSelectionStepsShowsAndHandsOn()
	{
		Open("vehicles");
		// The index does not go below 0 on a left click. Six next clicks end at 4, so it stops at
		// the last vehicle instead of wrapping.
		Click("left-dir-normal");
		Assert.Equal(0, Vehicle_Selection.vehicle_index);
		for (int i = 0; i < 6; i++)
			Click("next-btn-normal");
		Assert.Equal(4, Vehicle_Selection.vehicle_index);
		Assert.Equal(new[] { "vehicle4" }, Engine.Objects.Where(o => o.name.StartsWith("vehicle") && o.activeSelf).Select(o => o.name));
		Transform camera = Find("Main Camera").transform;
		Vector3 start = camera.position;
		Play("frames 10");
		Assert.NotEqual(start, camera.position);
		// Still facing the vehicle at the origin.
		Assert.True(Vector3.Dot(camera.forward, -camera.position) > 0.99f * camera.position.magnitude);
		Click("select-normal");
		// Selecting hands the index to SmoothFollow.vehicle_index and moves on to the levels
		// screen.
		Assert.Equal(4, SmoothFollow.vehicle_index);
		Assert.Equal("levels", Scene);
		BackAndEscapeOpenMainMenu("vehicles");
	}

	[Fact]
	public void LevelStartsWithTheChosenCarAndItsTimer()
	{
		// Level 1 starts at 2:00, and each later level gets 30 seconds more.
		string[] timers = { "2:00", "2:30", "3:00", "3:30", "4:00" };
		// Index 1 chooses the Jeep, so only that body is active and its PlayerCar_Script is
		// enabled.
		SmoothFollow.vehicle_index = 1;
		for (int n = 1; n <= 5; n++)
		{
			Open("level" + n);
			Assert.Contains(Engine.Gui, c => c.Kind == "Box" && c.Text == timers[n - 1]);
		}
		Assert.Equal(new[] { "Jeep" }, new[] { "Car", "Jeep", "Model_Misc_Bulldozer", "DosserTruck", "Bus" }.Where(n => Find(n).activeSelf));
		Assert.True(Get<PlayerCar_Script>("Jeep").enabled);
		Play("frames 50");
		Vector3 camera = Find("Main Camera").transform.position, car = Find("Jeep").transform.position;
		// After 50 frames the camera has settled more than 5 units behind the car in z and more
		// than 2 above it.
		Assert.True(camera.z < car.z - 5f && camera.y > car.y + 2f);
	}

	[Fact]
	public void TouchButtonsDriveReverseAndBrake()
	{
		Open("level1");
		// The first number names the finger, so each release undoes only what that finger pressed.
		Touch(1, "race-off");
		Play("frames 20");
		Assert.True(Car.FrontLeftWheel.motorTorque > 0f);
		Assert.True(Find("Car").transform.position.z > 0.01f);
		Play("release 1", "frames");
		// A parking tap switches direction, so the next race press gives negative torque and
		// starts the reverse sound once.
		Touch(2, "parking");
		Play("release 2", "frames");
		Touch(3, "race-off");
		Assert.True(Car.FrontLeftWheel.motorTorque < 0f);
		Assert.Equal(1, Logged("sound: revurse playing"));
		// Pressing reverse and then lifting both fingers stops that sound, and this is logged
		// once.
		Touch(5, "reverse");
		Play("release 3", "release 5", "frames");
		Assert.Equal(1, Logged("sound: revurse stopped"));
		Touch(4, "brakes-off");
		Assert.Equal(100f, Car.FrontRightWheel.brakeTorque);
	}

	[Fact]
	public void SteeringWheelTurnsReturnsAndSwitchesOff()
	{
		Open("level1");
		// Two 80-unit drags turn the wheel a quarter: wheelAngle 90 yields a steerAngle of 5.4, so
		// the steer is 0.06 of the wheel angle.
		Touch(1, "Steering", 0f, -80f);
		Touch(1, "Steering", 80f, 0f);
		Assert.Equal(90f, Car.wheelAngle, 0.01f);
		Assert.Equal(5.4f, Car.FrontLeftWheel.steerAngle, 0.01f);
		// Once released, the wheel returns to 0 within 20 frames. Pausing disables the touch
		// steering.
		Play("release 1", "frames 20");
		Assert.Equal(0f, Car.wheelAngle);
		Click("pause-btn-normal");
		Assert.False(Get<tuchsteering>("Car").enabled);
	}

	[Fact]
	public void GearsFollowEngineRpmAndPitchStaysWithinOneToTwo()
	{
		Open("level1");
		Assert.Equal(1f, Find("Car").audio.pitch, 0.001f);
		// A push of 50 forward puts the car in gear 1 and pitch at its ceiling of 2. A push of
		// only 15 drops it back to gear 0.
		Play("push Car 0 0 50", "frames");
		Assert.Equal(1, Car.CurrentGear);
		Assert.Equal(2f, Find("Car").audio.pitch);
		Play("push Car 0 0 15", "frames");
		Assert.Equal(0, Car.CurrentGear);
	}

	[Fact]
	public void ParkingCompletesTheLevel()
	{
		Open("level1");
		// Completing level 1 saves 3, because level n is scene n+1 and the next one is scene n+2.
		// The time scale of 0 shows the game is frozen behind the dialog.
		Play("push Car 0 0 20", "frames 100");
		Assert.True(IsDrawn("level_completed_dialougbox"));
		Assert.Equal(3, PlayerPrefs.GetInt("HighestLevelAchieved"));
		Assert.Equal(1, Logged("ad: unity ad shown"));
		Assert.Equal(0f, Time.timeScale);
		Click("next_btn_hover");
		Assert.Equal("level2", Scene);
		// Level 2 parks again with a push of 25, which lets restart and menu be checked from the
		// completed dialog.
		Play("push Car 0 0 25", "frames 100");
		Click("restart-btn-normal");
		Assert.Equal("level2", Scene);
		Play("push Car 0 0 25", "frames 100");
		Click("menu-btn-normal");
		Assert.Equal("main-menu", Scene);
	}

	[Fact]
	public void CrashOpensTheFailedDialog()
	{
		Open("level1");
		// A backward push crashes the car, which logs the crash sound, shows the failed dialog and
		// shows one interstitial.
		Play("push Car 0 0 -20", "frames 40");
		Assert.Equal(1, Logged("sound: crash"));
		Assert.True(IsDrawn("level-failed-dialog"));
		Assert.Equal(1, Logged("ad: interstitial shown"));
		Click("vehicle-btn-normal");
		Assert.Equal("vehicles", Scene);
		Open("level1");
		// With the static mute flag set, the crash is silent. Its dialog still restarts the level
		// and returns to the menu.
		MainMenu.Is_sound_mute = true;
		Play("push Car 0 0 -20", "frames 40");
		Assert.Equal(0, Logged("sound: crash"));
		Click("restart-btn-normal");
		Assert.Equal("level1", Scene);
		Play("push Car 0 0 -20", "frames 40");
		Click("menu-btn-normal");
		Assert.Equal("main-menu", Scene);
	}

	[Fact]
	public void TimeOutFailsTheLevel()
	{
		Open("level1");
		// 5960 frames run out level 1's 2:00 timer.
		Play("frames 5960");
		Assert.True(IsDrawn("level-failed-dialog"));
	}

	[Fact]
	public void PauseFreezesAndResumes()
	{
		Open("level1");
		Click("pause-btn-normal");
		Assert.True(IsDrawn("paused_dialougbox"));
		Assert.Equal(0f, Time.timeScale);
		Click("resume-btn-normal");
		Assert.Equal(1f, Time.timeScale);
		// After resuming, Escape pauses as well and adds a second interstitial. A second Escape
		// resumes play.
		Play("key Escape", "frames");
		Assert.Equal(2, Logged("ad: interstitial shown"));
		Play("key Escape", "frames");
		Assert.Equal(1f, Time.timeScale);
		Click("pause-btn-normal");
		Click("restart-btn-normal");
		Assert.Equal("level1", Scene);
		Click("pause-btn-normal");
		Click("menu-btn-normal");
		Assert.Equal("main-menu", Scene);
	}

	[Fact]
	public void CameraButtonCyclesViews()
	{
		Open("level1");
		Transform camera = Find("Main Camera").transform, car = Find("Car").transform;
		// Three clicks cycle the views: straight down from 40 above, then 26 above and 30 ahead
		// looking back, then back to SmoothFollow.
		Click("camera-hover");
		Assert.Equal(40f, camera.position.y - car.position.y, 0.01f);
		Assert.Equal(6f, camera.position.z - car.position.z, 0.01f);
		Assert.Equal(-1f, camera.forward.y, 0.01f);
		Assert.False(camera.GetComponent<SmoothFollow>().enabled);
		Click("camera-hover");
		Assert.Equal(26f, camera.position.y - car.position.y, 0.01f);
		Assert.Equal(30f, camera.position.z - car.position.z, 0.01f);
		Assert.True(camera.forward.z < 0f);
		Click("camera-hover");
		Assert.True(camera.GetComponent<SmoothFollow>().enabled);
	}

	[Fact]
	public void EndlessDriveSteersLeansAndMovesTrack()
	{
		Open("endless");
		Player player = Get<Player>("Player");
		// The vertical axis drives the back wheel. Full horizontal input steers 10 at low speed
		// and leans the bike, so its z angle wraps past 180.
		Play("axis Vertical 1", "axis Horizontal 1", "frames 20");
		Assert.True(player.BackWheel.motorTorque > 0f && Find("Player").transform.position.z > 0f);
		Assert.Equal(10f, player.FrontWheel.steerAngle);
		Assert.True(Find("Player").transform.eulerAngles.z > 180f);
		Play("push Player 0 0 50", "frames");
		// Drag is speed over 250, so a speed of 50 gives 0.2.
		Assert.Equal(50f / 250f, Find("Player").rigidbody.drag, 0.01f);
		Play("frames 10");
		// By now the track pieces behind the player have been moved ahead, and track6 sits at z
		// 500.
		Assert.Equal(500f, Find("track6").transform.position.z);
	}

	[Fact]
	public void SpeedMeterShowsAndPauses()
	{
		Open("endless");
		Play("push Player 0 0 20", "frames 10");
		// The score is the player's z position cut to an integer, and it must have moved off 0.
		Assert.Contains(Engine.Gui, c => c.Text == "Score: " + (int)Find("Player").transform.position.z && c.Text != "Score: 0");
		// The needle turns 1.25 degrees per unit of speed from a start of -144.
		Assert.Equal(-144f + 1.25f * GameConstants.PlayerCarSpeed, Engine.Gui.Last(c => c.Image == "Needle").Rotation, 0.01f);
		Assert.Equal(GameConstants.LifeBarWidth, Engine.Gui.Last(c => c.Image == "LifeBar").Rect.width);
		// Setting GameOver empties the life bar on the next frame.
		GameConstants.GameOver = true;
		Play("frames");
		Assert.Equal(0f, Engine.Gui.Last(c => c.Image == "LifeBar").Rect.width);
		Click("PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Click("ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Click("PauseButton");
		Click("RestartButton");
		// Restart reloads the endless scene and also unfreezes time.
		Assert.Equal(("endless", 1f), (Scene, Time.timeScale));
		Click("PauseButton");
		Click("MainMenuButton");
		Assert.Equal("main-menu", Scene);
	}

	[Fact]
	public void WheelMeshFollowsItsCollider()
	{
		Open("level1");
		Transform mesh = Find("FrontLeftWheelMesh").transform;
		// At rest the mesh sits at a height of 0.4.
		Assert.Equal(0.4f, mesh.position.y, 0.01f);
		Touch(1, "Steering", 0f, -80f);
		Touch(1, "Steering", 80f, 0f);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("instantiate: SlipMark"));
		// A sideways push makes the tyre slip and spawns slip marks. The mesh yaw copies the 5.4
		// steer, and its x angle shows it rolling.
		Play("push Car 3 0 10", "frames 2");
		Assert.Equal(5.4f, mesh.eulerAngles.y, 0.01f);
		Assert.InRange(mesh.eulerAngles.x, 1f, 90f);
		Assert.Contains(Engine.Log, l => l.StartsWith("instantiate: SlipMark"));
		Play("push Car 0 10 0", "frames 5");
		// An upward push lifts the car, and the mesh then hangs 0.2 below its collider.
		Assert.Equal(Find("FrontLeftWheel").transform.position.y - 0.2f, mesh.position.y, 0.01f);
	}

	[Fact]
	public void WaypointGizmosDrawSpheres()
	{
		Open("level1");
		Play("send waypoints OnDrawGizmos");
		// Sending OnDrawGizmos to the waypoints object logs four spheres.
		Assert.Equal(4, Engine.Log.Count(l => l.StartsWith("gizmo: sphere")));
	}

	[Fact]
	public void AdsComponentInitialisesAndShows()
	{
		Open("endless");
		Assert.Equal(1, Logged("ad: unity ads initialised"));
		// The ads component answers the addshow message by logging one shown ad.
		Play("send \"Main Camera\" addshow");
		Assert.Equal(1, Logged("ad: unity ad shown"));
	}
}
