// Starts the host afresh for a test and runs typed commands through it.
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// A new run of the host in SCENE; saved values are wiped unless keepPrefs.
	public static void Start(string scene, string platform = null, bool keepPrefs = false)
	{
		Host.Reset();
		MasterAudio.Reset();
		if (!keepPrefs)
			PlayerPrefs.DeleteAll();
		if (platform == null)
			Program.Start(scene);
		else
			Program.Start(scene, "--platform", platform);
	}

	public static void Run(params string[] commands)
	{
		foreach (string c in commands)
			Program.Run(c);
	}

	public static string Screen() { return Program.Screen(); }

	public static GameObject Find(string name) { return Host.Objects.FirstOrDefault(o => o.name == name); }

	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
}
