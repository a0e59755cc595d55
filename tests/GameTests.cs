// Plays the "game" scene through the host: a mission's level, flying, cargo, win and loss, and its hazards.
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Collects the logged messages of the current mission; Mission replaces it, so assertions see
	/// only the latest run.
	/// </summary>
	static List<string> log;

	// Starts "game" on a level saved as LevelName from the menu, as the map saves it before loading "game".
	static PlayerBlueprint Mission(string level, System.Action setting = null)
	{
		Play.Start("main menu");
		PlayerPrefs.SetString("LevelName", level);
		if (setting != null)
			setting();
		// The third argument is keepPrefs, as the named uses elsewhere show; it carries LevelName,
		// and whatever setting wrote, into the game scene.
		Play.Start("game", null, true);
		log = new List<string>();
		// Only messages logged after this registration reach log, so the loading line checked in
		// the level test comes from its reload.
		Application.RegisterLogCallback((text, stack, type) => log.Add(text));
		// Timings in later tests count this half second, for example the pause test's 00:02.0.
		Play.Run("wait 0.5");
		return Play.Get<PlayerBlueprint>("Player");
	}

	/// <summary>
	/// Matches only the exact prefab name plus (Clone), the name an instantiated prefab gets.
	/// </summary>
	static GameObject[] Clones(string prefab) { return Host.Objects.Where(o => o.name == prefab + "(Clone)").ToArray(); }

	static void Put(string name, Vector3 at) { Play.Find(name).transform.position = at; }

	/// <summary>
	/// Moves the player, not thing, to an offset from thing's position; the z offset stays 0.
	/// </summary>
	static void PutBy(GameObject thing, float dx, float dy) { Put("Player", thing.transform.position + new Vector3(dx, dy, 0)); }

	static Vector3 Pos(string name) { return Play.Find(name).transform.position; }

	// Takes both caches and enters the ship door.
	static PlayerBlueprint WinMission2()
	{
		PlayerBlueprint p = Mission("mission 2");
		// Each cache gets its own 0.2 s wait so its pickup registers before the player moves on.
		foreach (GameObject cache in Clones("Cache"))
		{
			PutBy(cache, 0, 0);
			Play.Run("wait 0.2");
		}
		Put("Player", Pos("Ship Door"));
		// 3.2 s at the door matches the wait the win test needs before the completion screen
		// shows.
		Play.Run("wait 3.2");
		return p;
	}

	[Fact]
	public void LevelFilePlacesTheRigAndRebuildsContainersAndLogsAMissingPrefab()
	{
		Mission("mission 2");
		Assert.Equal(new Vector2(80, 60), Play.Get<BoxCollider2D>("MainBoundary").size);
		Assert.Equal(new Vector3(0, -6, 0), Pos("Ship"));
		// Items children come in level-file order: one fuel, then two caches.
		Assert.Equal(new[] { "Fuel(Clone)", "Cache(Clone)", "Cache(Clone)" }, Play.Find("Items").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal(3, Play.Find("Asteroids").transform.childCount);
		// The gravity stage, its falling asteroid and the reset sit under Gravity in this order;
		// the drift test relies on the rock being at index 1.
		Assert.Equal(new[] { "Gravity Stage(Clone)", "Asteroid(Clone)", "Gravity Reset(Clone)" }, Play.Find("Gravity").transform.Cast<Transform>().Select(t => t.name));
		// Child 1 is the rock with fixed settings: mass 2, spin on and MoveRight 1. The drift test
		// reads this same rock.
		GameObject rock = Play.Find("Asteroids").transform.GetChild(1).gameObject;
		Assert.Equal(2, rock.GetComponent<Rigidbody2D>().mass);
		Assert.True(rock.GetComponent<AsteroidMovement>().SpinControl);
		Assert.Equal(1, rock.GetComponent<AsteroidMovement>().MoveRight);

		GameObject planet = Prefabs.Dictionary.prefabDictionary["Planet"];
		// Prefabs.Dictionary is shared beyond this test, so the removed Planet is put back in
		// finally even if the reload throws.
		Prefabs.Dictionary.prefabDictionary.Remove("Planet");
		try { Application.LoadLevelAsync("game"); Play.Run("wait 0.1"); }
		finally { Prefabs.Dictionary.prefabDictionary["Planet"] = planet; }
		Assert.Contains("Loading LevelName : mission 2", log);
		Assert.Contains("Planet is missing!", log);
		// With Planet gone, the Planets group stays empty while the three Gravity children still
		// load, so one missing prefab does not stop the rest.
		Assert.Equal(0, Play.Find("Planets").transform.childCount);
		Assert.Equal(3, Play.Find("Gravity").transform.childCount);
	}

	[Fact]
	public void KeysBoostAndTouchesFlyTheCraftAndTheCameraFollows()
	{
		PlayerBlueprint p = Mission("mission 2");
		// Holding D for 0.45 s turns the craft. eulerAngles.z is given from 0 to 360, so a
		// clockwise turn of about 40 degrees from zero reads near 320.
		Play.Run("key D 0.45");
		Assert.Equal(10, Play.Get<ParticleSystem>("RightThrust1").emissionRate);
		Play.Run("wait 1");
		Assert.InRange(p.transform.eulerAngles.z, 310, 330);
		Play.Run("key W 1");
		// Thrust along the turned nose moves the craft both up and to the right.
		Assert.True(Pos("Player").y > 1 && Pos("Player").x > 1);
		Assert.Equal(10, Play.Get<ParticleSystem>("Thruster1").emissionRate);
		Play.Run("wait 3");
		// The 3 s coast is expected to carry the craft into the fuel item.
		Assert.Contains("Player collected fuel item", log);
		float speed = p.GetComponent<Rigidbody2D>().velocity.magnitude;
		Play.Run("hold Boost 1");
		// Boost must add more than 3 to the speed measured just before it.
		Assert.True(p.GetComponent<Rigidbody2D>().velocity.magnitude > speed + 3);
		Play.Run("wait 2");
		Assert.True(Vector2.Distance(Pos("Main Camera"), Pos("Player")) < 1.5f);

		// A touch dragged 100 px to the right is expected to read a horizontal deflection of 1,
		// compared to two decimal places.
		Play.Run("touch 1 Began 300 300", "touch 1 Moved 400 300");
		Assert.Contains("Left Joystick [image", Play.Screen());
		Assert.Equal(1, p.joystick.horizontal, 2);
		Play.Run("wait 0.5", "touch 1 Ended 400 300");
		// After release, the spin it caused remains (a negative angular velocity is clockwise),
		// while the stick reads 0 and its image is gone.
		Assert.True(p.GetComponent<Rigidbody2D>().angularVelocity < -10);
		Assert.Equal(0, p.joystick.horizontal);
		Assert.DoesNotContain("Left Joystick [image", Play.Screen());

		// With joystick set to 1 before the game loads, the same left-side touch, now dragged
		// upward, drives joystick_vertical and shows the Right Joystick image.
		p = Mission("mission 2", () => PlayerPrefs.SetInt("joystick", 1));
		Play.Run("touch 2 Began 300 300", "touch 2 Moved 300 400", "wait 0.5");
		Assert.Equal(1, p.joystick_vertical.vertical, 2);
		Assert.Contains("Right Joystick [image", Play.Screen());

		// On a screen twice the canvas's 1280 units, a touch at 1000 px is still on the left half.
		Screen.SetResolution(2560, 1440, true);
		// Reloading applies the new resolution, and prefs still hold joystick 1 from the previous
		// Mission call. 1000 px scales to 1000 × 1280 / 2560 = 500 canvas units, under the 640
		// midpoint.
		Application.LoadLevelAsync("game");
		Play.Run("wait 0.5", "touch 3 Began 1000 300");
		Assert.Contains("Right Joystick [image", Play.Screen());
		Assert.DoesNotContain("Left Joystick [image", Play.Screen());
	}

	[Fact]
	public void FuelBurnsAndBleedsAndTheHudWarnsUnderThresholds()
	{
		PlayerBlueprint p = Mission("mission 2");
		Play.Run("key W 2");
		Assert.Contains("Fuel: 97L", Play.Screen());
		Put("Player", new Vector3(60, 0, 0));
		// The 0.1 s wait lets the move take effect before the reading that the bleed is measured
		// from.
		Play.Run("wait 0.1");
		float fuel = p.playerFuel.Value;
		Play.Run("wait 2");
		// Two seconds at that spot should cost 2 fuel, compared to one decimal place, while the
		// fuel warning stays off.
		Assert.Equal(fuel - 2, p.playerFuel.Value, 1);
		Assert.False(Play.Get<Animator>("Fuel Label").GetBool("start"));
		// Fuel of 19 and health of 29 are set to fall under the thresholds that start both label
		// animations and the low-fuel sound.
		p.playerFuel.Value = 19;
		p.playerHealth.Value = 29;
		Play.Run("wait 0.1");
		Assert.True(Play.Get<Animator>("Fuel Label").GetBool("start"));
		Assert.True(Play.Get<Animator>("HP Label").GetBool("start"));
		Assert.Contains("HP: 29%", Play.Screen());
		Assert.Equal("lowfuel_1", MasterAudio.LastSound);
	}

	[Fact]
	public void AClickShootsTheHookAndPullsTheCraftToThePoint()
	{
		Mission("mission 2");
		// The click's screen point is expected to map to world (10, 0, 0), the far end of the hook
		// line; the start of the line then follows the craft.
		Play.Run("mouse 1000 360");
		LineRenderer line = Play.Get<LineRenderer>("Player");
		Assert.Equal(new Vector3(10, 0, 0), line.GetPosition(1));
		Play.Run("wait 1");
		Assert.True(line.enabled);
		Assert.True(Pos("Player").x > 3);
		Assert.Equal(Pos("Player"), line.GetPosition(0));
	}

	[Fact]
	public void CargoThenTheShipDoorWinsAndSavesUnlockBestTimeAndBadges()
	{
		PlayerBlueprint p = Mission("mission 2");
		// The stage's rock drifts as it falls and could hit the craft waiting at a cache.
		Play.Find("Gravity").SetActive(false);
		// A stored best of 1 s should survive the slower run, so afterwards both the screen and
		// the pref still show 1 s.
		PlayerPrefs.SetFloat("mission 2t", 1);
		Play.Run("wait 1");
		Assert.Contains("Arrow NE: cargo", Play.Screen());
		// 50 plus the item's 40 gives the 90 that is checked to whole units, along with the +40
		// FUEL sign.
		p.playerFuel.Value = 50;
		PutBy(Clones("Fuel")[0], 0, 0);
		Play.Run("wait 0.1");
		Assert.Equal(90, p.playerFuel.Value, 0);
		Assert.Contains("Fuel Sign(Clone): +40 FUEL", Play.Screen());
		// The door is moved onto the craft before any cargo is held; after the same 3.2 s that
		// wins later, Win stays inactive.
		Put("Ship Door", Pos("Player"));
		Play.Run("wait 3.2");
		Assert.False(Play.Find("Win").activeSelf);
		GameObject[] caches = Clones("Cache");
		PutBy(caches[0], 0, 0);
		Play.Run("wait 0.2");
		Assert.Contains("Cargo: 1", Play.Screen());
		// The second cache meets mission 2's target of 2 (the map shows Cache Target: 2), so the
		// ship completes and the arrow points home.
		PutBy(caches[1], 0, 0);
		Play.Run("wait 0.2");
		Assert.Contains("Cache target met", log);
		Assert.True(Play.Get<Animator>("Ship").GetBool("Complete"));
		Assert.Contains("Home Arrow: to ship", Play.Screen());
		Play.Run("wait 3");
		Assert.Contains("Go Home Sign(Clone): RETURN TO SHIP", Play.Screen());

		Put("Player", Pos("Ship Door"));
		Play.Run("wait 3.2");
		string timer = Play.Find("Timer").GetComponent<Text>().text;
		string screen = Play.Screen();
		Assert.Contains("Mission Complete: MISSION COMPLETE", screen);
		// Only the leading digits of My Time are fixed, since the run's length varies.
		Assert.Contains("My Time: 00:0", screen);
		Assert.Contains("Best Time: 00:01.00", screen);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocks"));
		Assert.Equal(1, PlayerPrefs.GetFloat("mission 2t"));
		// The fuel badge pref stays 0 and its Animator stays off, while the life badge is earned
		// and its animation starts.
		Assert.Equal(0, PlayerPrefs.GetInt("mission 2aFuel"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission 2aLife"));
		Play.Run("wait 2");
		Assert.True(Play.Get<Animator>("Life Badge").GetBool("start"));
		Assert.False(Play.Get<Animator>("Fuel Badge").enabled);
		// The timer text is unchanged 2 s after the win, so the timer stopped when the mission
		// ended.
		Assert.Equal(timer, Play.Find("Timer").GetComponent<Text>().text);
	}

	[Fact]
	public void EmptyFuelOrHealthShowsTheDeathCanvas()
	{
		PlayerBlueprint p = Mission("mission 2");
		// At 10 health, a single asteroid hit is expected to end the mission.
		p.playerHealth.Value = 10;
		PutBy(Play.Find("Asteroids").transform.GetChild(0).gameObject, 1.2f, 0);
		Play.Run("wait 0.1");
		Assert.Contains("Mission Failed: MISSION FAILED", Play.Screen());
		Assert.Equal("dead", MasterAudio.LastSound);
		Assert.True(Play.Get<Animator>("Death").GetBool("start"));
		// On death, control is removed, every player collider is disabled and the HUD's HP line is
		// no longer shown.
		Assert.False(p.PlayerControl);
		Assert.All(p.playerColliders, c => Assert.False(c.enabled));
		Assert.DoesNotContain("HP:", Play.Screen());
	}

	[Fact]
	public void HudTimerCountsAndEscapePausesWithResumeAndControls()
	{
		Mission("mission 2");
		// The timer reads 00:02.0: Mission's 0.5 s plus the 1.5 s here.
		Play.Run("wait 1.5", "key Escape");
		Assert.Contains("Paused: PAUSED", Play.Screen());
		Assert.StartsWith("00:02.0", Play.Get<Text>("Timer").text);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Main.Instance.joystickEnabled);
		// The second spent paused leaves the timer at 00:02.0 after Resume, because timeScale is
		// 0.
		Play.Run("wait 1", "click Controls");
		Assert.Contains("Controls Text: W/S", Play.Screen());
		Play.Run("click Back", "click Resume");
		string screen = Play.Screen();
		Assert.DoesNotContain("Controls Text", screen);
		Assert.Contains("Timer: 00:02.0", screen);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Main.Instance.joystickEnabled);
	}

	[Fact]
	public void ClickingABadgeShowsItsDetailAndAgainOrOutsideShowsTheTimes()
	{
		WinMission2();
		// Clicking a badge swaps the times for its info and marks the badge; clicking the same
		// badge again, or Outside, brings the times back.
		Play.Run("click Fuel Badge", "wait 0.5");
		string screen = Play.Screen();
		Assert.Contains("Fuel Info: no fuel", screen);
		Assert.DoesNotContain("My Time:", screen);
		Assert.Contains("Selected Badge [image", screen);
		Play.Run("click Fuel Badge", "wait 0.5");
		Assert.Contains("My Time:", Play.Screen());
		Assert.DoesNotContain("Fuel Info", Play.Screen());
		Play.Run("click Life Badge", "wait 0.5", "click Outside", "wait 0.5");
		screen = Play.Screen();
		Assert.Contains("My Time:", screen);
		Assert.DoesNotContain("Life Info", screen);
	}

	[Fact]
	public void AsteroidAndDebrisCrashesHurtAndShakeButFeetAndHarmlessDebrisOnlySound()
	{
		PlayerBlueprint p = Mission("mission 2");
		Vector3 cam = Pos("Main Camera");
		// The hit costs health, clears doesNotLoseLife, fires Hurt and starts a camera shake that
		// has stopped within 1 s.
		PutBy(Play.Find("Asteroids").transform.GetChild(0).gameObject, 1.2f, 0);
		Play.Run("wait 0.05");
		Assert.Equal(85, p.playerHealth.Value);
		Assert.Equal("Asteroid Crash Sounds", MasterAudio.LastSound);
		Assert.False(AchievementTracker.doesNotLoseLife);
		Assert.True(Play.Get<Animator>("Player").GetTrigger("Hurt"));
		Assert.True(Play.Get<CameraShake>("Main Camera").enabled);
		Play.Run("wait 1");
		Assert.False(Play.Get<CameraShake>("Main Camera").enabled);

		GameObject debris = Play.Find("Asteroids").transform.GetChild(2).gameObject;
		// Retagging child 2 as Debris_no_damage makes the same kind of contact harmless, apart
		// from the metal sound.
		debris.tag = "Debris_no_damage";
		PutBy(debris, 0, 0.5f);
		Play.Run("wait 0.05");
		Assert.Equal(85, p.playerHealth.Value);
		Assert.Equal("Metal Crash Sounds", MasterAudio.LastSound);
		// log is cleared so the next contact must produce exactly the one Feet collided line.
		log.Clear();
		// The player sits 1.4 above the rock, so the contact is with the feet: a crash sound but
		// no damage.
		PutBy(Play.Find("Asteroids").transform.GetChild(1).gameObject, 0, 1.4f);
		Play.Run("wait 0.05");
		Assert.Equal(new[] { "Feet collided" }, log);
		Assert.Equal("Asteroid Crash Sounds", MasterAudio.LastSound);
		Assert.Equal(85, p.playerHealth.Value);
	}

	[Fact]
	public void SpaceMineTurnsChasesLosesContactAndExplodes()
	{
		PlayerBlueprint p = Mission("mission 2");
		GameObject mine = Clones("Space Mine")[0];
		Vector3 start = mine.transform.position;
		// Being within 6 units for 0.1 s and then moving 12 units up is expected to leave the mine
		// where it was.
		PutBy(mine, 6, 0);
		Play.Run("wait 0.1");
		PutBy(mine, 0, 12);
		Play.Run("wait 1.5");
		Assert.Equal(start, mine.transform.position);
		// A longer stay activates the mine and moves it toward the player on +x. A right.x above
		// 0.9 means it faces within about 26 degrees of +x, since cos 26° ≈ 0.9.
		PutBy(mine, 6, 0);
		Play.Run("wait 0.1");
		Assert.True(mine.GetComponent<Animator>().GetBool("activate"));
		Play.Run("wait 1.5");
		Assert.True(mine.transform.position.x > start.x + 0.1f);
		Assert.True(mine.transform.right.x > 0.9f);
		// Leaving range again logs the lost-contact line and clears activate.
		PutBy(mine, 0, 12);
		Play.Run("wait 0.1");
		Assert.Contains("Space Mine(Clone) has lost contact with target.", log);
		Assert.False(mine.GetComponent<Animator>().GetBool("activate"));

		// At 1.05 units the mine explodes. Assert.False(mine) uses the Unity object's bool
		// conversion, which is false once the object is destroyed. Damage falls between 1 and
		// 19.5, and the craft is pushed further along +x.
		PutBy(mine, 1.05f, 0);
		Play.Run("wait 0.1");
		Assert.False(mine);
		Assert.InRange(p.playerHealth.Value, 80.5f, 99);
		Assert.True(p.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.True(Clones("Explosion")[0].activeSelf);
	}

	[Fact]
	public void ContactMineArmsOnceAndBlowsASecondLater()
	{
		PlayerBlueprint p = Mission("mission 2");
		GameObject mine = Clones("Mine")[0];
		// Being half a unit to the left arms the mine at once, but BOOM! is logged only after the
		// next second, and exactly once.
		PutBy(mine, -0.5f, 0);
		Play.Run("wait 0.1");
		Assert.True(mine.GetComponent<Animator>().GetBool("Activate"));
		Assert.DoesNotContain("BOOM!", log);
		Play.Run("wait 1");
		Assert.Single(log, "BOOM!");
		Assert.False(mine);
		Assert.InRange(p.playerHealth.Value, 80.5f, 99);
		Assert.Single(Clones("Explosion"));
	}

	[Fact]
	public void CometWavesWarnThenFlyFromThePoolAndReuseDespawnedComets()
	{
		PlayerBlueprint p = Mission("mission 3");
		// 2.7 s plus Mission's 0.5 s brings the first warning. 2.1 s later the warning has ended,
		// and the wave's 3 comets fly right at 6 to 10, each matching its Projectile.speed to
		// three decimals.
		Play.Run("wait 2.7");
		Assert.True(Play.Get<Animator>("Warning sign").GetBool("activate"));
		Assert.Contains("Meteor Arrow: meteors!", Play.Screen());
		Play.Run("wait 2.1");
		Assert.False(Play.Get<Animator>("Warning sign").GetBool("activate"));
		Assert.DoesNotContain("Meteor Arrow", Play.Screen());
		GameObject[] comets = Clones("Comet");
		Assert.Equal(3, comets.Length);
		Assert.All(comets, c => Assert.InRange(c.GetComponent<Rigidbody2D>().velocity.x, 6, 10));
		Assert.All(comets, c => Assert.Equal(c.GetComponent<Projectile>().speed, c.GetComponent<Rigidbody2D>().velocity.x, 3));

		GameObject first = comets[0];
		// A comet hit costs 10 health here, and it leaves the comet inactive rather than
		// destroyed.
		PutBy(first, 0.5f, 0);
		Play.Run("wait 0.05");
		Assert.Equal(90, p.playerHealth.Value);
		Assert.False(first.activeSelf);
		// With the player moved to the origin and the comet's velocity zeroed, the next wave
		// should reuse that same object, relaunched from x between -36 and -30, while only 3 Comet
		// clones exist.
		Put("Player", Vector3.zero);
		first.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Play.Run("wait 7");
		Assert.True(first.activeSelf);
		Assert.True(first.GetComponent<Rigidbody2D>().velocity.x >= 6);
		Assert.InRange(first.transform.position.x, -36, -30);
		Assert.Equal(3, Clones("Comet").Count(c => c.transform.position.x < -30));
		Play.Run("wait 6");
		// Comets that fly past x 40 are expected to end up inactive, and by then at least two
		// explosions exist.
		Assert.True(Clones("Explosion").Length >= 2);
		Assert.Contains(comets, c => !c.activeSelf && c.transform.position.x > 40);
	}

	[Fact]
	public void AsteroidsSpinAndDriftPlanetCirclesAndGravityStageAndResetMoveThings()
	{
		Mission("mission 2");
		Transform rocks = Play.Find("Asteroids").transform;
		// Child 1's fixed settings give a spin of 29 to 30 and a drift of 0.5 on x; child 0's
		// random spin only has to stay within ±20.
		Assert.InRange(rocks.GetChild(1).GetComponent<Rigidbody2D>().angularVelocity, 29, 30);
		Assert.Equal(0.5f, rocks.GetChild(1).GetComponent<Rigidbody2D>().velocity.x, 1);
		Assert.InRange(rocks.GetChild(0).GetComponent<Rigidbody2D>().angularVelocity, -20, 20);
		Transform planet = Clones("Planet")[0].transform, point = planet.Find("Rotate Point");
		Vector3 was = planet.position;
		Play.Run("wait 1");
		Assert.NotEqual(was, planet.position);
		// The planet moves on a circle of radius 8 about its Rotate Point, checked to one decimal
		// place.
		Assert.Equal(8, Vector3.Distance(planet.position, point.position), 1);
		Rigidbody2D falling = Play.Find("Gravity").transform.GetChild(1).GetComponent<Rigidbody2D>();
		Assert.Equal(0.1f, falling.gravityScale);
		Assert.True(falling.velocity.y < 0);
		// It falls into the reset and comes back up near the stage's height, moved across by the spread alone.
		Vector3 before = falling.transform.position;
		// Steps one frame at a time, at most 600 times, until y rises. before then holds the last
		// position before the reset threw the rock up, so before.y is where the reset caught it.
		for (int i = 0; i < 600 && falling.transform.position.y <= before.y; i++)
		{
			before = falling.transform.position;
			Play.Run("wait 0");
		}
		Assert.InRange(before.y, 12, 15);
		Assert.InRange(falling.transform.position.x - before.x, -40, 40);
		Assert.InRange(falling.transform.position.y, 24, 28);

		GameObject reset = Clones("Gravity Reset")[0], debris = rocks.GetChild(2).gameObject;
		// Debris put on the reset is sent to y 24, with its x spread within ±40, while the player
		// 3 units away stays where it was.
		debris.transform.position = reset.transform.position;
		PutBy(reset, 3, 0);
		Vector3 player = Pos("Player");
		Play.Run("wait 0.05");
		Assert.InRange(debris.transform.position.x - reset.transform.position.x, -40, 40);
		Assert.Equal(24, debris.transform.position.y, 0);
		Assert.Equal(player, Pos("Player"));
	}
}
