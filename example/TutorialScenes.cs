// The host's scenes: built in code in place of Unity's scene files.
using UnityEngine;

public static partial class Scenes
{
	static void Tutorial()
	{
		MainObject();
	}

	static void GateTutorial()
	{
		MainObject();
	}

}
