/*
 * Builds every scene in code, in build order. Register fills Engine.Scenes with a name and a build
 * action for each scene: index 0 is main-menu, 1 is vehicles, 2 to 6 are level1 to level5, 7 is
 * levels and 8 is endless. Each build action creates GameObjects, which join the engine's object
 * list as they are constructed, and sets the scripts' public fields directly. Start runs only on
 * the next frame, so the scripts see the finished wiring.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The build settings: the scenes in their build order, each made of the game's own classes with
/// the inspector values that the editor would have set.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Screen.width = 800;
		Screen.height = 480;
		// Clearing first keeps the build indexes fixed if Register runs again.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(("main-menu", () => Camera().AddComponent<MainMenu>()));
		Engine.Scenes.Add(("vehicles", Vehicles));
		for (int n = 1; n <= 5; n++)
		{
			// A copy is needed on each pass because the lambda captures it, so each scene builds
			// its own number. Capturing n would give every scene the value n has after the loop,
			// which is 6.
			int level = n;
			Engine.Scenes.Add(("level" + n, () => Level(level)));
		}
		Engine.Scenes.Add(("levels", () => Camera().AddComponent<LevelsScript>()));
		Engine.Scenes.Add(("endless", Endless));
	}

	static GameObject Obj(string name, float x = 0f, float y = 0f, float z = 0f, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Positions given to Obj are world positions; the position setter converts them into the
		// parent's space.
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	static GameObject Camera(float x = 0f, float y = 0f, float z = 0f, GameObject parent = null)
	{
		GameObject camera = Obj("Main Camera", x, y, z, parent);
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void Ground()
	{
		Box(Obj("ground"), new Vector3(0f, -0.5f, 0f), new Vector3(100f, 1f, 400f));
	}

	static void Vehicles()
	{
		Vehicle_Selection selection = Camera(0f, 2f, -8f).AddComponent<Vehicle_Selection>();
		selection.mVehicles = Enumerable.Range(0, 5).Select(i => Obj("vehicle" + i)).ToArray();
	}

	static void Level(int n)
	{
		Ground();
		// The park area moves 5 units further per level: level 1 puts it at z 20, and level 5 at z
		// 40.
		Obj("parkarea", 0f, 0f, 15f + 5f * n);
		// As a trigger, the wall makes Physics.Step call OnTriggerEnter on a car's scripts when
		// the car's box first overlaps it.
		Box(Obj("wall", 0f, 0.5f, -8f), Vector3.zero, new Vector3(10f, 1f, 1f)).isTrigger = true;
		GameObject waypoints = Obj("waypoints");
		waypoints.AddComponent<DrawWaypointGizmos_Script>();
		for (int i = 1; i <= 3; i++)
			Obj("waypoint" + i, 0f, 0f, 5f * i, waypoints);
		SmoothFollow follow = Camera().AddComponent<SmoothFollow>();
		GameObject slipMark = Obj("SlipMark");
		// Being inactive, the slip mark is skipped by GameObject.Find. The wheels receive it
		// through SlipPrefab.
		slipMark.SetActive(false);
		// Every car is built in this order, and the camera script gets their transforms.
		follow.mVehicles = new[] { "Car", "Jeep", "Model_Misc_Bulldozer", "DosserTruck", "Bus" }.Select(name => Car(name, slipMark).transform).ToArray();
	}

	static GameObject Car(string name, GameObject slipMark)
	{
		GameObject car = Obj(name, 0f, 0.5f, 0f);
		car.AddComponent<Rigidbody>().mass = 200f;
		Box(car, Vector3.zero, new Vector3(2f, 1f, 4f));
		PlayerCar_Script script = car.AddComponent<PlayerCar_Script>();
		script.mAudioSource = car.AddComponent<AudioSource>();
		// While disabled, the script gets no Start or Update calls, but Physics.Step still moves
		// the car's body.
		script.enabled = false;
		script.GearRatio = new[] { 3f, 2f, 1.5f, 1f };
		car.AddComponent<tuchsteering>();
		script.FrontLeftWheel = Wheel(car, "FrontLeftWheel", -1f, slipMark);
		script.FrontRightWheel = Wheel(car, "FrontRightWheel", 1f, slipMark);
		return car;
	}

	static WheelCollider Wheel(GameObject car, string name, float x, GameObject slipMark)
	{
		// The wheel sits at height 0.5 with a reach of 0.2 + 0.4 = 0.6, so its downward ray meets
		// the ground top at y 0 after 0.5 and the wheel counts as grounded. Its x of ±1 lies on
		// the edge of the car's box, which Bounds.Contains counts as inside, so the car's own box
		// is left out of the ray.
		WheelCollider wheel = Obj(name, x, 0.5f, 1.5f, car).AddComponent<WheelCollider>();
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.2f;
		WheelAlignment_Script mesh = Obj(name + "Mesh", x, 0.4f, 1.5f, car).AddComponent<WheelAlignment_Script>();
		mesh.CorrespondingCollider = wheel;
		mesh.SlipPrefab = slipMark;
		return wheel;
	}

	static void Endless()
	{
		Ground();
		// Six empty track objects are made, and only the first gets the bottom collider as a
		// child.
		GameObject[] tracks = Enumerable.Range(1, 6).Select(i => Obj("track" + i)).ToArray();
		GameObject bottom = Obj("TrackBottomCollider", 0f, -0.5f, 0f, tracks[0]);
		Box(bottom, Vector3.zero, new Vector3(10f, 1f, 100f));
		GameObject playerObject = Obj("Player", 0f, 0.5f, 0f);
		playerObject.AddComponent<Rigidbody>().mass = 200f;
		playerObject.AddComponent<BoxCollider>();
		playerObject.AddComponent<AudioSource>();
		Player player = playerObject.AddComponent<Player>();
		player.FrontWheel = Obj("FrontWheel", 0f, 0.5f, 1f, playerObject).AddComponent<WheelCollider>();
		player.BackWheel = Obj("BackWheel", 0f, 0.5f, -1f, playerObject).AddComponent<WheelCollider>();
		player.GearRatio = new[] { 3f, 2f, 1.5f, 1f };
		player.track1 = tracks[0];
		player.track2 = tracks[1];
		player.track3 = tracks[2];
		player.track4 = tracks[3];
		player.track5 = tracks[4];
		player.track6 = tracks[5];
		player.TrackBottomCollider = bottom;
		// As a child of the player, the camera moves with the player, starting 3 up and 6 behind.
		GameObject camera = Camera(0f, 3f, -6f, playerObject);
		camera.AddComponent<SpeedMeter>();
		camera.AddComponent<uniity2>();
	}
}
