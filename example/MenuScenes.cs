// The host's scenes: built in code in place of Unity's scene files.
using UnityEngine;

public static partial class Scenes
{
	static void Splash()
	{
		MainObject();
	}

	static void MainMenu()
	{
		MainObject();
	}

	static void MissionSelect()
	{
		MainObject();
	}

}
