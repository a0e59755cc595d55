// The host: does Unity's part for the game. It builds each scene in code (Scenes.cs and the files
// beside it), runs frames on the engine stand-in and takes the player's input as typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using FullInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Start(args);
		string line;
		// Stops at end of input or once the game asks to quit.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			Run(line);
		return 0;
	}

	// dotnet run --project example [-- SCENE] [--platform Android]
	public static void Start(params string[] args)
	{
		string scene = "splash";
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--platform")
				Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
			else
				scene = args[i];
		Scenes.Register();
		Host.Start(scene);
		// The first frame runs before the player can do anything; the level editor's buttons are pressed before any frame.
		if (scene != "level editor")
			Host.Frame();
	}

	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ');
		// Blank lines and lines starting with # are skipped.
		if (w[0].Length == 0 || w[0].StartsWith("#"))
			return;
		// Invariant culture, so "0.5" parses the same on every locale.
		Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "wait":
				Frames(num(1));
				break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				Host.Keys.Add(key);
				// With no seconds given, Frames(0) still runs one frame while the key is down.
				Frames(w.Length > 2 ? num(2) : 0);
				Host.Keys.Remove(key);
				break;
			case "mouse":
				Host.MouseDown(num(1), num(2));
				Host.Frame();
				break;
			case "touch":
				Host.AddTouch(new Touch { fingerId = (int)num(1), phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2]), position = new Vector2(num(3), num(4)) });
				Host.Frame();
				break;
			case "click":
				Click(Named(line, 1));
				Host.Frame();
				break;
			case "hold":
				// The name is every word between "hold" and the last word, which is the seconds.
				string name = string.Join(" ", w.Skip(1).Take(w.Length - 2));
				Pointer(name, EventTriggerType.PointerDown);
				Frames(num(w.Length - 1));
				Pointer(name, EventTriggerType.PointerUp);
				break;
			case "inspector":
				Inspector(Named(line, 1));
				break;
			case "screen":
				Console.Write(Screen());
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static string Named(string line, int skip) { return string.Join(" ", line.Trim().Split(' ').Skip(skip)); }

	// Runs frames of 1/60 s for the given seconds, one frame at least.
	public static void Frames(float seconds)
	{
		// Half a second is 30 frames. Anything that rounds to 0 frames still runs 1.
		for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0 && !Host.QuitRequested; i--)
			Host.Frame();
	}

	static GameObject Find(string name)
	{
		// Only active objects count, and the first one by that name wins.
		GameObject go = Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (go == null)
			Console.WriteLine("no active object named " + name);
		return go;
	}

	static void Click(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			return;
		Button button = go.GetComponent<Button>();
		Toggle toggle = go.GetComponent<Toggle>();
		try
		{
			// A Button takes precedence over a Toggle on the same object.
			if (button != null && button.enabled && button.interactable)
				button.onClick.Invoke();
			else if (toggle != null && toggle.enabled && toggle.interactable)
				toggle.isOn = !toggle.isOn;
			else
				Console.WriteLine(name + " does not take clicks now");
		}
		catch (Exception e)
		{
			// A throwing handler is logged, and the session goes on.
			Debug.LogException(e);
		}
	}

	static void Pointer(string name, EventTriggerType type)
	{
		GameObject go = Find(name);
		if (go != null)
			foreach (EventTrigger.Entry entry in go.GetComponent<EventTrigger>().triggers.Where(e => e.eventID == type))
				entry.callback.Invoke(new BaseEventData());
	}

	// Presses an editor button: a method of a component on the object, by name or by its button label.
	static void Inspector(string words)
	{
		string[] w = words.Split(' ');
		// Tries splits from the shortest object name up. For "A B C", it tries "A" with method "B
		// C", then "A B" with method "C". The first match wins.
		for (int k = 1; k < w.Length; k++)
		{
			string name = string.Join(" ", w.Take(k)), method = string.Join(" ", w.Skip(k));
			GameObject go = Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			foreach (Component c in go == null ? new Component[0] : go.GetComponents<Component>())
			{
				// Only public methods without parameters, matched by name or by button label.
				MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.GetParameters().Length == 0
					&& (x.Name == method || x.GetCustomAttributes<InspectorButtonAttribute>().Any(a => a.DisplayName == method)));
				if (m != null)
				{
					m.Invoke(c, null);
					return;
				}
			}
		}
		Console.WriteLine("no such button: " + words);
	}

	public static string Screen()
	{
		var s = new System.Text.StringBuilder("== " + Host.SceneName + "\n");
		foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy))
			foreach (Component c in go.GetComponents<Component>())
			{
				// Only the first matching kind is listed for each component. Toggles and sliders
				// are listed even when disabled.
				if (c is Text && ((Text)c).enabled)
					s.AppendLine(go.name + ": " + ((Text)c).text);
				else if (c is TextMesh && (go.GetComponent<MeshRenderer>() == null || go.GetComponent<MeshRenderer>().enabled))
					s.AppendLine(go.name + ": " + ((TextMesh)c).text);
				else if (c is Image && ((Image)c).enabled)
					s.AppendLine(go.name + " [image " + ((Image)c).color + (((Image)c).sprite ? " " + ((Image)c).sprite.name : "") + "]");
				else if (c is Toggle)
					s.AppendLine(go.name + " [toggle " + (((Toggle)c).isOn ? "on" : "off") + "]");
				else if (c is Slider)
					s.AppendLine(go.name + " [slider " + ((Slider)c).value.ToString("0.00", CultureInfo.InvariantCulture) + "]");
			}
		foreach (string label in Host.GuiLabels)
			s.AppendLine("gui: " + label);
		s.AppendLine("audio: playlist " + MasterAudio.CurrentPlaylist + ", music " + (MasterAudio.PlaylistsMuted ? "muted" : "on")
			+ ", sound " + (MasterAudio.MixerMuted ? "muted" : "on") + ", last sound " + MasterAudio.LastSound
			+ string.Concat(MasterAudio.BusVolumes.Select(b => ", bus " + b.Key + " " + b.Value.ToString("0.##", CultureInfo.InvariantCulture))));
		return s.ToString();
	}
}
