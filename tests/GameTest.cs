using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's scripts keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh in a scene of example/ and drives it with the example's own commands.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		MainMenu.Is_sound_mute = false;
		MainMenu.isMenuAds = false;
		PlayerCar_Script.isParkingGear = true;
		PlayerCar_Script.BrakeButtonPressed = false;
		PlayerCar_Script.throttle = 0f;
		PlayerCar_Script.brakeTorque = 0f;
		PlayerCar_Script.xAxis = 0f;
		Vehicle_Selection.vehicle_index = 0;
		SmoothFollow.vehicle_index = 0;
		GameConstants.GameOver = false;
		Scenes.Register();
	}

	protected static void Open(string scene, int progress = 0)
	{
		Engine.Start(scene);
		PlayerPrefs.SetInt("HighestLevelAchieved", progress);
		Play("frames");
	}

	protected static void Play(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	static GuiCall Drawn(string image) => Engine.Gui.LastOrDefault(c => c.Image == image) ?? throw new ArgumentException(image + " not drawn");

	protected static bool IsDrawn(string image) => Engine.Gui.Any(c => c.Image == image);

	/// <summary>
	/// Clicks the middle of what was drawn with the image in the last frame, then runs two frames,
	/// so that what the click opens is drawn.
	/// </summary>
	protected static void Click(string image)
	{
		Vector2 at = Drawn(image).Rect.center;
		Play(FormattableString.Invariant($"click {at.x} {at.y}"), "frames 2");
	}

	/// <summary>
	/// Holds a finger on the middle of what was drawn with the image (moved by dx, dy in GUI
	/// points), then runs two frames, since the car reads new touches after setting its wheels.
	/// </summary>
	protected static void Touch(int finger, string image, float dx = 0f, float dy = 0f)
	{
		Vector2 at = Drawn(image).Rect.center;
		Play(FormattableString.Invariant($"touch {finger} {at.x + dx} {Screen.height - at.y - dy}"), "frames 2");
	}

	protected static void BackAndEscapeOpenMainMenu(string scene)
	{
		Open(scene);
		Click("back-btn-normal");
		Assert.Equal("main-menu", Scene);
		Open(scene);
		Play("key Escape", "frames");
		Assert.Equal("main-menu", Scene);
	}

	protected static int Logged(string line) => Engine.Log.Count(l => l == line);

	protected static string Scene => Application.loadedLevelName;

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

	protected static PlayerCar_Script Car => Get<PlayerCar_Script>("Car");
}
