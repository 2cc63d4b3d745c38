// Stand-in for the Unity engine (namespace UnityEngine): the members that the game's scripts call,
// with real vector and rotation math, Unity's frame order, a plain GUI, plain physics and in-memory
// PlayerPrefs. Engine is the host's surface: scenes, frames, input, and a log of what happened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record GuiCall(string Kind, Rect Rect, string Image, string Text, float Rotation);

	public static class Engine
	{
		public static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Log = new List<string>();
		public static Action<string> Logged;
		public static readonly List<GuiCall> Gui = new List<GuiCall>();
		public static readonly SortedDictionary<string, int> Prefs = new SortedDictionary<string, int>();
		public static readonly SortedDictionary<int, Vector2> Touches = new SortedDictionary<int, Vector2>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static Vector2? Click;
		public static KeyCode? Key;
		public static bool QuitAsked;
		internal static int pendingLoad = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Write(string line)
		{
			Log.Add(line);
			Logged?.Invoke(line);
		}

		/// <summary>A fresh start of the program: empty prefs, input and log, time 0, then the scene.</summary>
		public static void Start(string scene)
		{
			Prefs.Clear();
			Touches.Clear();
			Axes.Clear();
			Log.Clear();
			Gui.Clear();
			Click = null;
			Key = null;
			QuitAsked = false;
			Time.time = 0f;
			Time.timeScale = 1f;
			Load(scene);
		}

		/// <summary>Loads a scene now, by name or build index.</summary>
		public static void Load(string scene)
		{
			int index = SceneIndex(scene);
			if (index >= 0)
				LoadNow(index);
		}

		internal static int SceneIndex(string scene)
		{
			int index = int.TryParse(scene, out int number) ? number : Scenes.FindIndex(s => s.Name == scene);
			if (index >= 0 && index < Scenes.Count)
				return index;
			Write("scene not found: " + scene);
			return -1;
		}

		static void LoadNow(int index)
		{
			Objects.Clear();
			pendingLoad = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].Name;
			Write("scene: " + Scenes[index].Name);
			Scenes[index].Build();
		}

		public static void Frames(int count = 1)
		{
			for (int i = 0; i < count && !QuitAsked; i++)
				Frame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.Live).ToList();
		}

		static void Frame()
		{
			List<MonoBehaviour> starting;
			while ((starting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in starting)
					if (b.Live && !b.started)
					{
						b.started = true;
						Call(b, "Start");
					}
			if (Time.deltaTime > 0f)
				Physics.Step();
			foreach (string name in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in Behaviours())
					if (b.Live)
						Call(b, name);
			Gui.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.Live)
				{
					GUI.matrix = Matrix4x4.identity;
					Call(b, "OnGUI");
				}
			Click = null;
			Key = null;
			Time.time += Time.deltaTime;
			if (pendingLoad >= 0)
				LoadNow(pendingLoad);
		}

		/// <summary>Calls a method found by name, as Unity does, where the target has one.</summary>
		internal static void Call(Component target, string name, params object[] args)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public enum KeyCode { Escape }
	public enum ScaleMode { StretchToFill }
	public enum FontStyle { Normal, Bold }
	public enum TextAnchor { UpperLeft, MiddleCenter }

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f) => Math.Abs(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			return delta > 180f ? delta - 360f : delta;
		}

		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp(t, 0f, 1f);

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>Unity's Euler order: Z, then X, then Y.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		internal static Quaternion LookRotation(Vector3 d)
		{
			return Euler(-Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
		}

		internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public Vector3 eulerAngles
		{
			get
			{
				float ex = (float)Math.Asin(Mathf.Clamp(2f * (w * x - y * z), -1f, 1f));
				float ey = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
				float ez = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360f), Mathf.Repeat(ey * Mathf.Rad2Deg, 360f), Mathf.Repeat(ez * Mathf.Rad2Deg, 360f));
			}
			set { this = Euler(value); }
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	/// <summary>The GUI matrix, kept as the angle that RotateAroundPivot turns it by.</summary>
	public struct Matrix4x4
	{
		internal float angle;
		public static Matrix4x4 identity => new Matrix4x4();
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color yellow => new Color { r = 1f, g = 0.92f, b = 0.016f, a = 1f };
	}

	public struct Bounds
	{
		public Vector3 center, size;
		internal Vector3 min => center - size * 0.5f;
		internal Vector3 max => center + size * 0.5f;

		internal bool Intersects(Bounds o)
		{
			return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
		}

		internal bool Contains(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Tests only for a null reference; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		/// <summary>
		/// Makes an object named with (Clone) at the given pose that has only a Transform, whereas
		/// Unity copies the original's components and children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Engine.Write($"instantiate: {original.name} at {position}");
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public IEnumerable<Component> Components => components;

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Gives every public GUIStyle field left null a new GUIStyle, as the inspector does.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle) && f.GetValue(component) == null))
				field.SetValue(component, new GUIStyle());
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component[] GetComponentsInChildren(Type type)
		{
			if (!activeInHierarchy)
				return new Component[0];
			return components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();
		}

		/// <summary>
		/// A method that no script has is skipped silently, while Unity's default SendMessage logs
		/// an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
					Engine.Call(b, methodName);
		}

		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	/// <summary>Position and rotation, kept in the parent's space; scale is not modelled.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool Live => enabled && gameObject.activeInHierarchy && Engine.Objects.Contains(gameObject);

		public static void print(object message)
		{
			Engine.Write("print: " + message);
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Logs a one-shot, and a source that starts or stops playing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			Engine.Write("sound: " + clip?.name);
		}

		// Starts the clip from its beginning, also when it is already playing.
		public void Play()
		{
			Engine.Write("sound: " + clip?.name + " playing");
			isPlaying = true;
		}

		public void Stop()
		{
			if (isPlaying)
				Engine.Write("sound: " + clip?.name + " stopped");
			isPlaying = false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1f;
		public Vector3 centerOfMass;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds { center = transform.position };
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public override Bounds bounds => new Bounds { center = transform.position + center, size = size };
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
		internal WheelHit hit;
		internal bool grounded;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = this.hit;
			return grounded;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	/// <summary>Plain physics: bodies move along their forward axis, pushed and braked by their wheels.</summary>
	public static class Physics
	{
		static IEnumerable<T> Live<T>() where T : Component
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		/// <summary>
		/// Applies no gravity and no collision response, unlike Unity, so bodies never fall and
		/// pass through other colliders; only triggers are checked.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Live<Rigidbody>())
			{
				WheelCollider[] wheels = body.gameObject.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>().ToArray();
				Vector3 forward = body.transform.forward;
				float s = Vector3.Dot(body.velocity, forward);
				Vector3 side = body.velocity - forward * s;
				s += wheels.Sum(w => w.motorTorque / w.radius / body.mass * dt);
				float brake = wheels.Sum(w => w.brakeTorque / w.radius / body.mass * dt);
				s = s > 0f ? Math.Max(0f, s - brake) : Math.Min(0f, s + brake);
				float keep = 1f - body.drag * dt;
				body.velocity = forward * (s * keep) + side * keep;
				body.transform.position = body.transform.position + body.velocity * dt;
				foreach (WheelCollider wheel in wheels)
				{
					wheel.rpm = s * keep / (2f * (float)Math.PI * wheel.radius) * 60f;
					wheel.grounded = Raycast(wheel.transform.TransformPoint(wheel.center), -Vector3.up, out RaycastHit ground, wheel.suspensionDistance + wheel.radius);
					wheel.hit = new WheelHit { point = ground.point, sidewaysSlip = Vector3.Dot(body.velocity, wheel.transform.right) };
				}
				Collider own = body.collider;
				if (own == null)
					continue;
				// Only the moving body's scripts get OnTriggerEnter. Unity also sends it to the
				// trigger's own object, and sends OnTriggerExit on leaving, which here only
				// removes the touching entry.
				foreach (Collider trigger in Live<Collider>().Where(c => c.isTrigger && c.gameObject != body.gameObject))
				{
					if (!own.bounds.Intersects(trigger.bounds))
						body.touching.Remove(trigger);
					else if (body.touching.Add(trigger))
						foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
							Engine.Call(b, "OnTriggerEnter", trigger);
				}
			}
		}

		/// <summary>The nearest box hit within the distance, leaving out boxes that hold the ray's start.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider box in Live<BoxCollider>())
			{
				Bounds b = box.bounds;
				if (b.Contains(origin))
					continue;
				float near = 0f, far = maxDistance;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (d[i] == 0f)
					{
						if (o[i] < min[i] || o[i] > max[i])
							far = -1f;
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + direction * near, distance = near };
			}
			return hitInfo.distance <= maxDistance;
		}
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius)
		{
			Engine.Write($"gizmo: sphere at {center} radius {radius}");
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// Uses a fixed step of 0.02 seconds times timeScale for every frame, where Unity measures
		/// the real time between frames.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches => Engine.Touches.Select(t => new Touch { fingerId = t.Key, position = t.Value }).ToArray();
		public static int touchCount => Engine.Touches.Count;
		public static bool GetKeyDown(KeyCode key) => Engine.Key == key;
		/// <summary>
		/// Returns the value set by the axis command unchanged, or 0 for an unset name. Unity
		/// smooths keyboard axes and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out float value) ? value : 0f;
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key) => Engine.Prefs.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Engine.Prefs[key] = value;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			LoadLevel(index.ToString());
		}

		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index >= 0)
				Engine.pendingLoad = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Write("url: " + url);
		}

		public static void Quit()
		{
			Engine.Write("quit");
			Engine.QuitAsked = true;
		}
	}

	/// <summary>Finds Resources/NAME.png (a texture) or NAME.wav (a sound) beside the program.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png"))
				return new Texture2D { name = path };
			if (File.Exists(file + ".wav"))
				return new AudioClip { name = path };
			return null;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;

		/// <summary>
		/// Makes a fresh style that holds only the name, whereas Unity looks the name up in the
		/// current GUI skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
	}

	/// <summary>
	/// Records every call. The host's click goes to the first Button or Toggle, in call order, whose
	/// rect (moved by BeginGroup) holds it.
	/// </summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		static bool Draw(string kind, Rect rect, string image, string text)
		{
			foreach (Vector2 offset in groups)
			{
				rect.x += offset.x;
				rect.y += offset.y;
			}
			Engine.Gui.Add(new GuiCall(kind, rect, image, text, matrix.angle));
			if ((kind != "Button" && kind != "Toggle") || !(Engine.Click is Vector2 click) || !rect.Contains(click))
				return false;
			Engine.Click = null;
			return true;
		}

		static string Image(GUIStyle style) => style.normal.background?.name ?? style.name;

		public static bool Button(Rect position, string text, GUIStyle style) => Draw("Button", position, Image(style), text);

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return Draw("Toggle", position, Image(style), text) ? !value : value;
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Draw("Box", position, Image(style), text);
		}

		public static void Label(Rect position, string text)
		{
			Draw("Label", position, null, text);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			if (image == null)
				throw new ArgumentNullException(nameof(image), "GUI.DrawTexture: no texture");
			Draw("Texture", position, image.name, null);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(new Vector2(position.x, position.y));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Only adds the angle and ignores the pivot, where Unity rotates GUI.matrix about that
		/// point. The angle stays until Frame resets the matrix before each script's OnGUI.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix.angle += angle;
		}
	}
}
