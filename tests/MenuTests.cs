// Plays the menu scenes through the host: splash, main menu and its settings, the mission map and launching.
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Distance on the map between a node and Center; a value near 0 means the map is focused on
	/// that node.
	/// </summary>
	static float OffCentre(string node) { return (Play.Find(node).transform.position - Play.Find("Center").transform.position).magnitude; }

	/// <summary>
	/// Keeps the screen lines prefixed gui: , the on-screen log output.
	/// </summary>
	static string[] GuiLines() { return Play.Screen().Split('\n').Where(l => l.StartsWith("gui: ")).ToArray(); }

	[Fact]
	public void SplashFadesTheLogosThenOpensTheMainMenuWithOneMainAndTheLastFiveLogLines()
	{
		Play.Start("splash");
		Play.Run("wait 1");
		// At 1 s the studio logo is mid-fade, with alpha between 0.5 and 0.9, and the game logo is
		// not yet shown; by 3.2 s the main menu has loaded.
		Assert.InRange(Play.Get<Image>("Studio Logo").color.a, 0.5f, 0.9f);
		Assert.False(Play.Find("Game Logo").activeSelf);
		Play.Run("wait 2.2");
		Assert.Equal("main menu", Host.SceneName);
		// Exactly one Main exists after the scene change.
		Assert.Single(Host.Objects, o => o.GetComponent<Main>() != null);
		Assert.NotNull(Play.Get<MasterAudio>("MasterAudio"));
		Assert.Contains(" - Event finished at ", GuiLines().Last());
		Play.Run("click Controls", "click Close", "click Controls", "click Close");
		// Four clicks add log lines, yet only 5 lines are drawn, and the last one ends with -
		// TEST.
		Assert.Equal(5, GuiLines().Length);
		Assert.EndsWith(" - TEST", GuiLines().Last());
	}

	[Theory]
	[InlineData(null, "W/S: THRUST")]
	[InlineData("Android", "STICKS: TURN AND THRUST")]
	public void MainMenuSwitchesPanelsShowsThePlatformControlsLoadsTheMapAndQuits(string platform, string controls)
	{
		// With platform null the default keyboard text shows; Android shows the touch-stick text.
		Play.Start("main menu", platform);
		Assert.True(Play.Find("Start Panel").activeSelf);
		Play.Run("click Settings");
		Assert.False(Play.Find("Start Panel").activeSelf);
		Assert.True(Play.Find("Settings Panel").activeSelf);
		Play.Run("click Back", "click Controls");
		Assert.Contains("Controls Text: " + controls, Play.Screen());
		Play.Run("click Close");
		Assert.False(Play.Find("Control Overlay").activeSelf);
		Play.Run("click Missions", "wait 0.1");
		Assert.Equal("mission select", Host.SceneName);
		// Escape in the map returns to the main menu without quitting; Escape there requests quit,
		// as Exit does.
		Play.Run("key Escape", "wait 0.1");
		Assert.Equal("main menu", Host.SceneName);
		Assert.False(Host.QuitRequested);
		Play.Run("key Escape");
		Assert.True(Host.QuitRequested);
		Play.Start("main menu", platform);
		Play.Run("click Exit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void SettingsAreSavedMuteTheAudioAndAreRestoredAfterARestart()
	{
		Play.Start("main menu");
		Play.Run("click Settings", "click Sound", "click Music", "click Joystick");
		// GetInt with a default of -1 tells a missing key from a saved 0: sound and music off give
		// 0, and joystick on gives 1.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { "sfxv", "musicv", "joystick" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		Assert.True(MasterAudio.MixerMuted && MasterAudio.PlaylistsMuted);
		Assert.Contains("Music Off: MUSIC OFF", Play.Screen());
		Assert.Contains("Left Stick Thrust", Play.Screen());

		Play.Start("main menu", keepPrefs: true);
		// After the restart, the playlist mute comes back only once the settings panel opens; the
		// toggles and labels then match the saved prefs.
		Assert.False(MasterAudio.PlaylistsMuted);
		Play.Run("click Settings");
		string screen = Play.Screen();
		Assert.True(MasterAudio.MixerMuted && MasterAudio.PlaylistsMuted);
		foreach (string line in new[] { "Sound [toggle off]", "Sound Off: SOUND OFF", "Music [toggle off]", "Joystick [toggle on]", "Right Stick Turn" })
			Assert.Contains(line, screen);
		Assert.DoesNotContain("Music On:", screen);
	}

	[Fact]
	public void MissionMapUnlocksOneMissionPansToTheFocusAndShowsBestTimeAndBadges()
	{
		Play.Start("mission select");
		Play.Run("wait 0.1");
		// A fresh map stores 1 unlock, hides mission 2 and mission 3's title, focuses mission 1
		// and shows its brief with the fuel badge in the lock colour.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlocks"));
		Assert.False(Play.Find("mission 2").activeSelf || Play.Find("mission 3 title").activeSelf);
		Assert.True(OffCentre("mission 1") < 0.01f);
		string screen = Play.Screen();
		foreach (string line in new[] { "Mission Title: FIRST RUN", "Brief Title: Collect the cargo", "Cache Target: 1", "Best Time: N/A", "Fuel Badge [image " + (Color)Build.Achievements.lockColor })
			Assert.Contains(line, screen);
		Play.Run("click mission 0", "wait 0.25");
		// 0.25 s into the pan, mission 0 is still 1 to 400 from the centre; once centred, mission
		// 0 shows no badges and no best time.
		Assert.InRange(OffCentre("mission 0"), 1, 400);
		Play.Run("wait 0.3", "click Left", "wait 0.6");
		Assert.True(OffCentre("mission 0") < 0.01f);
		Assert.DoesNotContain("Badge", Play.Screen());
		Assert.DoesNotContain("Best Time", Play.Screen());
		Assert.Contains("mission 0: Learn to fly", Play.Screen());

		PlayerPrefs.SetInt("LevelUnlocks", 3);
		// 125.37 s is shown as 02:05.37, that is two minutes and 5.37 s.
		PlayerPrefs.SetFloat("mission 2t", 125.37f);
		PlayerPrefs.SetInt("mission 2aMap", 1);
		Play.Start("mission select", keepPrefs: true);
		Play.Run("wait 0.6", "click Left");
		// Right is not interactable while the map pans, and it is enabled again once the map
		// reaches mission 2.
		Assert.False(Play.Get<Button>("Right").interactable);
		Play.Run("wait 0.6");
		Assert.True(OffCentre("mission 2") < 0.01f && Play.Get<Button>("Right").interactable);
		screen = Play.Screen();
		foreach (string line in new[] { "Best Time: 02:05.37", "Cache Target: 2", "Target 2 Icon", "Map Badge [image " + (Color)Build.Achievements.clearColor, "Fuel Badge [image " + (Color)Build.Achievements.lockColor })
			Assert.Contains(line, screen);
		// With a cache target of 2, Target 2 Icon appears but Target 3 Icon does not.
		Assert.DoesNotContain("Target 3 Icon", screen);

		// Setting the previous mission makes the reopened map start within 20 of mission 1 and
		// then pan to mission 3.
		Main.Instance.previousPlayedMissionInTheSameSession = 1;
		Play.Run("key Escape", "wait 0.1", "click Missions");
		Assert.InRange(OffCentre("mission 1"), 0, 20);
		Play.Run("wait 0.6");
		Assert.True(OffCentre("mission 3") < 0.01f);
	}

	[Theory]
	[InlineData("mission 1", "game", null)]
	[InlineData("mission 0", "Tutorial yb 2", "Android")]
	public void LaunchShowsALoadingScreenLoadsTheMissionAndStartsItOnAKeyOrTap(string mission, string scene, string platform)
	{
		Play.Start("mission select", platform);
		// Launch saves LevelName and disables itself while the loading screen runs.
		Play.Run("wait 0.1", "click " + mission, "wait 0.6", "click Launch");
		Assert.Equal(mission, PlayerPrefs.GetString("LevelName"));
		Assert.False(Play.Get<Button>("Launch").enabled);
		GameObject ls = Host.Objects.Single(o => o.name.StartsWith("Loading Screen"));
		Assert.True(ls.GetComponent<Animator>().GetBool("loadingInProgress"));
		Assert.Contains("Loading Text: LOADING...", Play.Screen());
		// The scene has not changed at 1.9 s and has changed by 2.1 s.
		Play.Run("wait 1.9");
		Assert.Equal("mission select", Host.SceneName);
		Play.Run("wait 0.2");
		Assert.Equal(scene, Host.SceneName);
		Assert.Contains("Loading Bar [slider 1.00]", Play.Screen());
		Assert.Contains("Loading Text: " + (platform == null ? "PRESS ANY KEY TO START" : "TAP TO START"), Play.Screen());
		Play.Run("wait 1");
		float shown = Time.timeSinceLevelLoad;
		// On Android, Space alone does not start the game; the Start Button tap does. Either way,
		// timeOfGameStart lands within 0.02 s of the time taken after the 1 s wait.
		Play.Run("key Space");
		if (platform != null)
		{
			Assert.True(ls.GetComponent<Animator>().GetBool("loadingInProgress"));
			Play.Run("click Start Button");
		}
		Assert.InRange(Main.Instance.timeOfGameStart - shown, 0, 0.02f);
		Assert.False(ls.GetComponent<Animator>().GetBool("loadingInProgress"));
		Play.Run("wait 2.1");
		// Within 2.1 s more, the loading screen object is destroyed, so its bool conversion is
		// false.
		Assert.False(ls);
	}
}
