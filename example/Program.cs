/*
 * Runs the game as a console program. It hooks the engine's log to the console, registers the
 * scenes and loads build index 0. Each input line then becomes engine input, a frame advance or a
 * printout. Input set by one command, such as click or key, takes effect only when a later frames
 * command runs, because Engine reads it during Frame and clears click and key at the end of that
 * frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host: starts the game in scene 0 and reads one command a line (see README), printing the
/// engine's events as they happen.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.Logged = Console.WriteLine;
		Scenes.Register();
		Engine.Start("0");
		string line;
		// Stops on a quit command, on Application.Quit during frames, or at the end of input,
		// where ReadLine returns null.
		while (!Engine.QuitAsked && (line = Console.ReadLine()) != null)
			Run(line);
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static GameObject Object(string name)
	{
		// GameObject.Find skips inactive objects, so the second lookup over all scene objects lets
		// commands reach inactive ones such as SlipMark. An unknown name throws, and Run does not
		// catch it.
		return GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	public static void Run(string line)
	{
		// Splits on whitespace but keeps a double-quoted run as one word without its quotes: send
		// "Main Camera" Start gives send, Main Camera, Start.
		string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "load":
				Engine.Load(words[1]);
				break;
			case "frames":
				// Without a count one frame runs, and Frames stops early once quit is asked.
				Engine.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			case "click":
				Engine.Click = new Vector2(Number(words[1]), Number(words[2]));
				break;
			case "key":
				Engine.Key = Enum.Parse<KeyCode>(words[1]);
				break;
			case "touch":
				Engine.Touches[int.Parse(words[1])] = new Vector2(Number(words[2]), Number(words[3]));
				break;
			case "release":
				Engine.Touches.Remove(int.Parse(words[1]));
				break;
			case "axis":
				Engine.Axes[words[1]] = Number(words[2]);
				break;
			case "push":
				Object(words[1]).rigidbody.velocity = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "send":
				Object(words[1]).SendMessage(words[2]);
				break;
			case "gui":
				foreach (GuiCall call in Engine.Gui)
					Console.WriteLine($"{call.Kind} {call.Rect} {call.Image} {call.Text} {call.Rotation:0.##}");
				break;
			case "inspect":
				Inspect(Object(words[1]));
				break;
			case "prefs":
				// With both a key and a value the pref is set first. Either way all prefs are then
				// listed in key order, because Prefs is a SortedDictionary.
				if (words.Length > 2)
					PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				foreach (var pref in Engine.Prefs)
					Console.WriteLine($"{pref.Key} = {pref.Value}");
				break;
			case "quit":
				Engine.QuitAsked = true;
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static void Inspect(GameObject go)
	{
		Console.WriteLine($"{go.name} active {go.activeInHierarchy} position {go.transform.position} rotation {go.transform.eulerAngles}");
		foreach (Component component in go.Components)
		{
			// Only a Behaviour can be disabled, so other components get no suffix.
			string enabled = component is Behaviour behaviour ? (behaviour.enabled ? "" : " (disabled)") : "";
			Console.WriteLine($"  {component.GetType().Name}{enabled}");
			// GetFields without flags gives only public fields, so private state is not shown.
			foreach (var field in component.GetType().GetFields().Where(f => !f.IsStatic))
				Console.WriteLine($"    {field.Name} = {Show(field.GetValue(component))}");
		}
	}

	static string Show(object value)
	{
		switch (value)
		{
			case null:
				return "null";
			case UnityEngine.Object o:
				return o.name;
			// Strings are IEnumerable too, so without this guard a text would print as a list of
			// its characters. Arrays recurse: a GearRatio of 3, 2, 1.5, 1 shows as [3, 2, 1.5, 1].
			case IEnumerable items when !(value is string):
				return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
			default:
				return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
