// The host's scene list: each scene is built in code in place of Unity's scene file.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("splash", Splash);
		Host.RegisterScene("main menu", MainMenu);
		Host.RegisterScene("mission select", MissionSelect);
		Host.RegisterScene("game", Game);
		Host.RegisterScene("Tutorial yb 2", Tutorial);
		Host.RegisterScene("gate tutorial", GateTutorial);
		Host.RegisterScene("level editor", LevelEditor);
	}

	// Every scene holds a Main, so it can be started alone; a second one destroys itself.
	static Main MainObject()
	{
		return Build.Make("Main").AddComponent<Main>().Set("maxLevel", 3).Set("achievementDictionary", Build.Achievements);
	}
}
