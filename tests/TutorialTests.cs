// Plays the tutorials through the host: "Tutorial yb 2" (mission 0) and "gate tutorial".
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh host run and relies on the assembly-level CollectionBehavior setting
/// that turns off parallel tests, because this static log and the host's state are shared by every
/// test.
/// </summary>
public class TutorialTests
{
	/// <summary>
	/// Holds every message logged since the last Mission call; the retry test keeps one list across
	/// both of its runs.
	/// </summary>
	static List<string> log;

	// Starts mission 0 as the map launches it (LevelName saved first), with the welcome dialogue up after 0.5 s.
	static PlayerBlueprint Mission(string platform = null, int joystick = 0)
	{
		// All saved values are wiped first, then Play.Start is told to keep prefs, so only
		// LevelName and joystick carry into the new run.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("LevelName", "mission 0");
		PlayerPrefs.SetInt("joystick", joystick);
		Play.Start("Tutorial yb 2", platform, true);
		log = new List<string>();
		// The callback adds to whichever list log points at when a message arrives, not the list
		// that existed at registration.
		Application.RegisterLogCallback((text, stack, type) => log.Add(text));
		Play.Run("wait 0.5");
		return Play.Get<PlayerBlueprint>("Player");
	}

	/// <summary>
	/// Throws NullReferenceException when no object has that name, because Find returns null.
	/// </summary>
	static Vector3 Pos(string name) { return Play.Find(name).transform.position; }

	// Puts the player at a spot and lets the physics step see it there.
	static void Put(Vector3 to, float wait = 0.2f)
	{
		// Moves the transform directly, not the Rigidbody2D; the wait lets the physics step fire
		// any trigger at the new spot.
		Play.Find("Player").transform.position = to;
		Play.Run("wait " + wait);
	}

	[Fact]
	public void WaypointsCountOnlyInOrderAndMoveTheIndicatorAndCompassThenTheCompassPointsAtTheCargo()
	{
		Mission();
		NavigatorArrow nav = Play.Get<NavigatorArrow>("navigator");
		GameObject[] w = Play.Get<Tutorial1LevelBlueprint>("Tutorial1LevelBlueprint").waypointContainer;
		Assert.Same(w[0], nav.targets[0]);
		Play.Run("wait 0.7");
		Assert.Contains("Arrow N: next ↑", Play.Screen());
		// Reaching the second waypoint out of order removes nothing and plays no success sound.
		Put(w[1].transform.position);
		Assert.NotNull(Play.Find("Waypoint 2"));
		Assert.NotEqual("Violet_UI_Mission_Accomplished_3", MasterAudio.LastSound);
		Put(new Vector3(0, 10, 0));
		Assert.Null(Play.Find("Waypoint 1"));
		Assert.Equal("Violet_UI_Mission_Accomplished_3", MasterAudio.LastSound);
		// The vanish effect jumps to the collected waypoint, so Waypoint 1 sits at (0,10,0).
		Assert.Equal(new Vector3(0, 10, 0), Pos("Waypoint Vanish"));
		Assert.Equal(1, Play.Get<Animator>("Waypoint Vanish").PlayCount);
		Assert.Equal(w[1].transform.position, Pos("Waypoint Indicator"));
		Assert.Same(w[1], nav.targets[0]);
		// Visits w[1], w[2] and w[3] in order, adding three vanish plays to the first one for a
		// total of 4.
		for (int i = 1; i < 4; i++)
			Put(w[i].transform.position);
		Assert.Equal(4, Play.Get<Animator>("Waypoint Vanish").PlayCount);
		Assert.Equal(new Vector3(24, -4, 0), Pos("Waypoint Vanish"));
		Assert.Null(Play.Find("Waypoint Indicator"));
		Assert.Equal(new[] { Play.Find("Cache(Clone)") }, nav.targets);
	}

	[Fact]
	public void ATutorialTriggerShowsItsDialogueOnceWithThePlayerStoppedAndClicksAfterTheDelayTurnThePages()
	{
		PlayerBlueprint p = Mission();
		Assert.Contains("Dialogue 0 Page 1: WELCOME, PILOT.", Play.Screen());
		// Asserting that the OR is false proves both player control and the joystick are off while
		// the dialogue is up.
		Assert.False(p.PlayerControl || Main.Instance.joystickEnabled);
		// The 0.5 s key hold and the click both come before the click delay ends, so the player
		// stays at the origin and page 1 stays up.
		Play.Run("key W 0.5", "mouse 640 360");
		Assert.Equal(Vector3.zero, Pos("Player"));
		Assert.Contains("Dialogue 0 Page 1", Play.Screen());
		Play.Run("wait 1", "mouse 640 360");
		Assert.Contains("Dialogue 0 Page 2: Fly through", Play.Screen());
		Assert.DoesNotContain("Dialogue 0 Page 1", Play.Screen());
		Play.Run("wait 2.1", "mouse 640 360", "wait 0.1");
		Assert.DoesNotContain("Dialogue 0", Play.Screen());
		Assert.True(p.PlayerControl && Main.Instance.joystickEnabled);

		// The 3 units per second of drift must be zeroed by the parking ring trigger, which shows
		// that dialogues stop the player.
		p.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Put(new Vector3(-12, 0, 0), 0.1f);
		Assert.Equal(Vector2.zero, p.GetComponent<Rigidbody2D>().velocity);
		Assert.Contains("Dialogue 2 Page 1: This is a parking ring.", Play.Screen());
		Play.Run("wait 2", "mouse 640 360", "wait 2.1", "mouse 640 360");
		// Leaving and re-entering the ring brings no dialogue back, because each trigger shows its
		// dialogue only once.
		Put(new Vector3(-12, -6, 0));
		Put(new Vector3(-12, 0, 0));
		Assert.DoesNotContain("Dialogue", Play.Screen());
	}

	[Fact]
	public void TheCollectTriggerWakesTheAsteroidsAndTheHudCountsTheCargoLeft()
	{
		Mission();
		Assert.False(Play.Find("Asteroid Group").activeSelf);
		Assert.Contains("Cargo: 1", Play.Screen());
		Put(new Vector3(14, -12, 0));
		Assert.True(Play.Find("Asteroid Group").activeSelf);
		Assert.Null(Play.Find("Collect Item Trigger"));
		Put(Pos("Cache(Clone)"));
		Assert.Contains("Cargo: 0", Play.Screen());
	}

	[Theory]
	[InlineData(null, 0)]
	[InlineData("Android", 1)]
	public void JoystickBoxesSwapWithTheSettingHintsFollowThePlatformAndEscapePauses(string platform, int joystick)
	{
		Mission(platform, joystick);
		// With joystick 1, the left box sits at x 1080 and the right box at 200; with joystick 0
		// the positions are swapped.
		Assert.Equal(joystick == 1 ? 1080 : 200, Pos("Left Joystick Box").x);
		Assert.Equal(joystick == 1 ? 200 : 1080, Pos("Right Joystick Box").x);
		Assert.Equal(platform != null, Play.Find("Mobile Hints").activeSelf);
		Assert.Equal(platform == null, Play.Find("PC Hints").activeSelf);
		Play.Run("key Escape");
		Assert.Contains("Paused: PAUSED", Play.Screen());
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheWheelGrowsWhileThePlayerStaysShrinksWhenHeLeavesEarlyAndGoesWhenFull()
	{
		Mission();
		Transform wheel = Play.Find("Wheel").transform;
		Put(new Vector3(-12, 6, 0), 2.5f);
		Assert.InRange(wheel.localScale.x, 1.2f, 1.8f);
		Put(new Vector3(-20, 6, 0), 1.2f);
		Assert.Equal(Vector3.one, wheel.localScale);
		Put(new Vector3(-12, 6, 0), 5.7f);
		Assert.Contains("now play end animation clip", log);
		Assert.Null(Play.Find("Wheel"));
	}

	[Fact]
	public void WinningUnlocksMission1AgainAfterARetry()
	{
		// The second pass skips Mission and relies on Retry to reload the level, so the log
		// gathers both unlock messages.
		for (int run = 0; run < 2; run++)
		{
			if (run == 0)
				Mission();
			Play.Run("wait 0.6");
			Put(Pos("Cache(Clone)"));
			Put(Pos("Ship Door"), 3.2f);
			Assert.Contains("Mission Complete: MISSION COMPLETE", Play.Screen());
			Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlocks"));
			Play.Run("click Retry", "wait 0.5");
		}
		Assert.Equal(2, log.FindAll(l => l == "Level: 1 is unlocked").Count);
	}

	[Fact]
	public void GateTutorialClosesCountsDownAndOpensAfterTheWaitAndTheCollectTriggerRemovesTheLine()
	{
		Play.Start("main menu");
		Play.Run("wait 0.5", "click Gate Tutorial", "wait 0.5");
		Assert.Equal("gate tutorial", Host.SceneName);
		// Standing in the box for 0.7 s shows a countdown of 5; leaving at 1.5 s clears it and
		// keeps the gate collider active.
		Put(new Vector3(0, 8, 0), 0.7f);
		Assert.Contains("Countdown: 5", Play.Screen());
		Assert.Contains("Gate Collider: ===== gate closed =====", Play.Screen());
		Put(new Vector3(0, 0, 0), 1.5f);
		Assert.DoesNotContain("Countdown", Play.Screen());
		Assert.True(Play.Find("Gate Collider").activeSelf);

		// After 2.8 s the countdown reads 3, and 2.9 s more opens the gate, turning off its
		// collider.
		Put(new Vector3(0, 8, 0), 2.8f);
		Assert.Contains("Countdown: 3", Play.Screen());
		Play.Run("wait 2.9");
		Assert.DoesNotContain("Countdown", Play.Screen());
		Assert.False(Play.Find("Gate Collider").activeSelf);
		Assert.True(Play.Get<Animator>("Gate").GetBool("close"));
		Play.Run("wait 1");
		Assert.Null(Play.Find("Stay Box"));
		Assert.NotNull(Play.Find("Tutorial Line"));
		Put(new Vector3(0, 22, 0));
		Assert.Null(Play.Find("Tutorial Line"));
	}
}
