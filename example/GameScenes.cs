// The host's scene code: the game scene, and the mission rig (player, ship, camera, boundary, navigator, HUD and panels) the tutorials share.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	// The mission named by the saved LevelName, placed by LevelLoader around the rig.
	static void Game()
	{
		MainObject();
		// Reading Prefabs.Dictionary builds every prefab on first use, and again after Host.Reset
		// has destroyed them.
		Build.Make("LevelLoader").AddComponent<LevelLoader>().prefabDictionary = Prefabs.Dictionary;
		// The rig comes first because every field wired below reads one of its parts.
		var rig = new Rig();
		GameLevelBlueprint g = Build.Make("GameLevelBlueprint").AddComponent<GameLevelBlueprint>();
		g.gameHUDTimer = rig.Timer;
		g.cacheTarget = rig.Cargo;
		g.uiMgr = rig.Ui;
		g.pauseScreenPanel = rig.Pause;
		g.onWinCanvas = rig.Win;
		g.onLoseCanvas = rig.Death;
		g.playerBP = rig.Player;
		g.ad = Build.Achievements;
		g.clearSprite = Build.Blank("clear");
		g.lockSprite = Build.Blank("lock");
		// This runs after the rig is built, because the badges and texts are placed on rig.Win.
		WinDetails(g, rig.Win);
	}

	// The win canvas's times, badges (each a button with an icon child) and badge details.
	static void WinDetails(GameLevelBlueprint g, GameObject win)
	{
		Build.Button("Outside", win, g.OnClickOutsideButtonEvent);
		g.myTimeLabel = Build.Text("My Time Label", win, "TIME");
		g.myTimeText = Build.Text("My Time", win);
		g.divisorText = Build.Text("Divisor", win, "/");
		g.bestTimeLabel = Build.Text("Best Time Label", win, "BEST");
		g.bestTimeText = Build.Text("Best Time", win);
		string[] names = { "Fuel", "Life", "Map" };
		string[] info = { "no fuel: finish without picking up fuel", "no lose life: finish without crashing", "no map: finish without the map" };
		var badges = new Image[3];
		var icons = new Image[3];
		g.selectedAchInfoTexts = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Each button needs its own copy of the index. Without it, all three lambdas share the
			// loop variable and would pass 3 once the loop ends.
			int n = i;
			badges[i] = Build.Button(names[i] + " Badge", win, () => g.OnClickAchButtonEvent(n)).GetComponent<Image>();
			badges[i].gameObject.AddComponent<Animator>();
			icons[i] = Build.Image(names[i] + " Badge Icon", badges[i].gameObject);
			// Each badge's detail text starts hidden.
			g.selectedAchInfoTexts[i] = Build.Text(names[i] + " Info", win, info[i]).gameObject.Off();
		}
		// The order of names and info (Fuel, Life, Map) fixes which index each badge passes to
		// OnClickAchButtonEvent. It must match the order of these fields.
		g.fuelAch = badges[0];
		g.healthAch = badges[1];
		g.mapAch = badges[2];
		g.fuelAch_child = icons[0];
		g.healthAch_child = icons[1];
		g.mapAch_child = icons[2];
		g.selectedAch = Build.Image("Selected Badge", win);
		g.greenBox = Build.Image("Green Box", win);
		g.greenBox.gameObject.AddComponent<Animator>();
	}
}

// What a mission scene holds around its level. `new Rig()` builds it all, wired together; the scene then wires its
// LevelBlueprint to the public fields (Ui, Pause, Cargo, Player, Navigator...) and moves Player/Ship where it wants.
public class Rig
{
	public PlayerBlueprint Player;
	public ShipBlueprint Ship;
	public GameObject Camera, Boundary, WarningSign;
	public NavigatorArrow Navigator;
	public UIManager Ui;
	public GameObject Hud, Pause, Win, Death, ControlsPage;
	public Text Timer, Cargo;
	public Joystick LeftStick, RightStick;

	public Rig()
	{
		// At z = -10 the camera sits in front of sprites at z = 0. An orthographic size of 10 is
		// half the view height, so the view is 20 world units tall.
		Camera = Build.Make("Main Camera", null, typeof(Camera), typeof(Animator), typeof(CamFollow)).Tagged("MainCamera");
		Camera.transform.position = new Vector3(0, 0, -10);
		Camera.GetComponent<Camera>().orthographicSize = 10;
		// Set writes fields by their string names, so renaming "shake" or "shakeAmount" on
		// CameraShake breaks this. Shaking starts switched off.
		Camera.AddComponent<CameraShake>().Set("shake", 0.5f).Set("shakeAmount", 0.3f).enabled = false;
		Boundary = Build.Make("MainBoundary").Tagged("MainBoundary");
		// A 100 x 100 trigger centred on the origin, spanning -50 to 50 on each axis.
		Prefabs.Box(Boundary, 100, 100, true);
		WarningSign = Build.Make("Warning sign", null, typeof(Animator));
		// Order matters: MakePlayer reads Ship, Navigator, Hud, Death, Win and both sticks, so it
		// must run last.
		MakeShip();
		MakeNavigator();
		MakePanels();
		MakePlayer();
	}

	void MakeShip()
	{
		GameObject ship = Build.Make("Ship", null, typeof(Animator), typeof(SpriteRenderer)).Tagged("Ship").At(0, -3);
		Prefabs.Box(ship, 3, 2, false);
		Ship = ship.AddComponent<ShipBlueprint>();
		// The hull is 2 high, so its bottom edge is at local y = -1. A door 1 high centred at -1.5
		// spans -2 to -1, just below the hull.
		Prefabs.Box(Build.Make("Ship Door", ship).Tagged("ShipDoor").At(0, -1.5f), 1.5f, 1, true);
		Prefabs.Trigger("Power Control", ship, 10, 10, Ship.OnPowerControlTriggerEnter, Ship.OnPowerControlTriggerExit);
	}

	// The player's compass: eight pulsing cargo arrows, the arrow home and the meteor warning arrow.
	void MakeNavigator()
	{
		GameObject nav = Build.Make("navigator");
		Navigator = nav.AddComponent<NavigatorArrow>();
		string[] dirs = { "E", "NE", "N", "NW", "W", "SW", "S", "SE" };
		Navigator.arrows = new GameObject[8];
		for (int i = 0; i < 8; i++)
			Navigator.arrows[i] = Marker("Arrow " + dirs[i], nav, "cargo " + "→↗↑↖←↙↓↘"[i]).At(2 * Mathf.Cos(i * Mathf.PI / 4), 2 * Mathf.Sin(i * Mathf.PI / 4)).Off();
		Navigator.home_arrows = Marker("Home Arrow", nav, "to ship").Off();
		Navigator.meteor_arrow = Marker("Meteor Arrow", nav, "meteors!").Off();
		Navigator.longestAnimationLength = 1;
		Navigator.pulseDelay = 2;
		Navigator.vanishRange = 5;
		Navigator.level2Length = 40;
		Navigator.level3Length = 20;
	}

	static GameObject Marker(string name, GameObject parent, string text)
	{
		GameObject go = Build.Make(name, parent, typeof(TextMesh), typeof(Animator));
		go.GetComponent<TextMesh>().text = text;
		return go;
	}

	GameObject Panel(string name, GameObject ui, params System.Type[] types)
	{
		GameObject panel = Build.Make(name, ui, types);
		// Every panel built through this helper also goes on the UIManager's panel list.
		Ui.uiPanels_fromEditor.Add(panel);
		return panel;
	}

	void MakePanels()
	{
		GameObject ui = Build.Canvas("UI").gameObject;
		Ui = ui.AddComponent<UIManager>();
		// Captured now, so Retry reloads the scene that built this rig.
		string scene = Host.SceneName;
		Hud = Panel("HUD", ui, typeof(RectTransform));
		Ui.startingPanelVisible = Hud;
		Timer = Build.Text("Timer", Hud);
		Cargo = Build.Text("Cargo", Hud);
		Build.Button("Pause Button", Hud, () => { Ui.ActivatePanel(Pause); Ui.SetPauseGame(true); });
		// Needs Hud, which the sticks' canvas is parented to.
		MakeJoysticks();

		Pause = Panel("Pause", ui, typeof(RectTransform)).Off();
		PauseMenuCanvas menu = Pause.AddComponent<PauseMenuCanvas>();
		Build.Text("Paused", Pause, "PAUSED");
		Build.Button("Resume", Pause, () => { Ui.ActivatePanel(Hud); Ui.SetPauseGame(false); });
		Build.Button("Controls", Pause, () => menu.LaunchControlPage(true));
		Build.Button("Leave", Pause, () => { Ui.SetPauseGame(false); Ui.LaunchScene("mission select"); });
		// One object, held both as ControlsPage and as the pause menu's controlPage.
		ControlsPage = menu.controlPage = Build.Make("Controls Page", Pause, typeof(RectTransform)).Off();
		Build.Text("Controls Text", ControlsPage, "W/S thrust, A/D turn, Boost button, click: grapple hook, Escape: pause; touch: left stick turns, right stick thrusts");
		Build.Button("Back", ControlsPage, () => menu.LaunchControlPage(false));

		// Win and Death start hidden.
		Win = Panel("Win", ui, typeof(RectTransform), typeof(Animator), typeof(SendCollisionMsg)).Off();
		Build.Text("Mission Complete", Win, "MISSION COMPLETE");
		Build.Button("Continue", Win, () => Ui.LaunchScene("mission select"));
		Build.Button("Retry", Win, () => Ui.LaunchScene(scene));

		Death = Panel("Death", ui, typeof(RectTransform), typeof(Animator), typeof(SendCollisionMsg)).Off();
		Build.Text("Mission Failed", Death, "MISSION FAILED");
		Build.Button("Retry", Death, () => Ui.LaunchScene(scene));
		Build.Button("Leave", Death, () => Ui.LaunchScene("mission select"));
	}

	// Touches on either half place a stick: the left one turns, the right one thrusts (swapped by the joystick setting).
	void MakeJoysticks()
	{
		Canvas canvas = Build.Canvas("Joystick Canvas", Hud);
		JoystickRepositioner rep = canvas.gameObject.AddComponent<JoystickRepositioner>();
		rep.canvas = (RectTransform)canvas.transform;
		// Sticks are 200 x 200 and centred at y = 200. The left one moves only sideways (turn),
		// and the right one only up and down (thrust).
		LeftStick = Stick("Left", canvas.gameObject, 200, JoystickType.LeftToRightOnly_StartCenter);
		RightStick = Stick("Right", canvas.gameObject, 1080, JoystickType.BottomToTopOnly_StartCenter);
		rep.leftJoystick = (RectTransform)LeftStick.transform;
		rep.rightJoystick = (RectTransform)RightStick.transform;
	}

	static Joystick Stick(string side, GameObject canvas, float x, JoystickType type)
	{
		GameObject pad = Build.Image(side + " Joystick", canvas).gameObject.At(x, 200);
		((RectTransform)pad.transform).sizeDelta = new Vector2(200, 200);
		Joystick stick = pad.AddComponent<Joystick>();
		stick.joystickType = type;
		stick.stick = Build.Image(side + " Stick", pad).transform;
		return stick;
	}

	void MakePlayer()
	{
		GameObject p = Build.Make("Player", null, typeof(Rigidbody2D), typeof(Animator), typeof(GrappleHookDraw)).Tagged("Player");
		Rigidbody2D rb = p.GetComponent<Rigidbody2D>();
		// No gravity scale, so the body only drifts under its own forces and drag.
		rb.gravityScale = 0;
		rb.drag = 0.5f;
		rb.angularDrag = 2;
		// Makes eight emitters, Thruster1, Thruster2 through RightThrust2, all sorted on
		// "Foreground".
		foreach (string group in new[] { "Thruster", "FrontThruster", "LeftThrust", "RightThrust" })
			for (int i = 1; i <= 2; i++)
				Build.Make(group + i, p, typeof(ParticleSystem), typeof(Renderer)).AddComponent<ParticleSortingLayer>().Set("layer", "Foreground").Set("layerNo", 1);
		Player = p.AddComponent<PlayerBlueprint>();
		Player.rotationSpeed = 200;
		Player.accelerationForce = 300;
		// Both stats start full at 100. The warning threshold is 30 for health and 20 for fuel.
		Player.playerHealth = Stat(100, 30);
		Player.playerFuel = Stat(100, 20);
		Player.hpText = Build.Text("HP", Hud);
		Player.fuelText = Build.Text("Fuel", Hud);
		Player.lifeTextLabelAnim = Build.Text("HP Label", Hud, "HP").gameObject.AddComponent<Animator>();
		Player.fuelTextLabelAnim = Build.Text("Fuel Label", Hud, "FUEL").gameObject.AddComponent<Animator>();
		EventTrigger boost = Build.Image("Boost", Hud).gameObject.AddComponent<EventTrigger>();
		// Boost stays on only while the pointer is held down.
		boost.triggers.Add(Pointer(EventTriggerType.PointerDown, () => Player.BoostBtnPressed(true)));
		boost.triggers.Add(Pointer(EventTriggerType.PointerUp, () => Player.BoostBtnPressed(false)));
		Player.playerCompass = Navigator.gameObject;
		Player.navArrow = Navigator;
		Player.levelInfoDictionary = Build.LevelInfo;
		Player.uiMgr = Ui;
		Player.deathCanvas = Death;
		Player.winCanvas = Win;
		Player.joystick = LeftStick;
		Player.joystick_vertical = RightStick;
		Player.shipAnimator = Ship.GetComponent<Animator>();
		Player.fuelCollectSign = Prefabs.FuelSign;
		Player.winItemCollectSign = Prefabs.CacheSign;
		Player.goHomeSign = Prefabs.GoHomeSign;
		GameObject collect = Prefabs.Trigger("Collection Trigger", p, 1.2f, 1.2f, Player.OnPlayerCollectionTriggerEnter, Player.OnPlayerCollectionTriggerExit).Tagged("Player");
		GameObject body = Prefabs.Solid("Body", p, 1, 1, Player.OnPlayerBodyCollisionEnter).Tagged("Player");
		GameObject feet = Prefabs.Solid("Feet", p, 0.6f, 0.3f, Player.OnPlayerFeetCollisionEnter).Tagged("Player").At(0, -0.6f);
		// The collection trigger and feet go on NoBlast, so mine blasts (which mask Blast only)
		// reach the body collider alone.
		collect.layer = feet.layer = Prefabs.NoBlast;
		Player.playerColliders = new Collider2D[] { collect.GetComponent<Collider2D>(), body.GetComponent<Collider2D>(), feet.GetComponent<Collider2D>() };
	}

	static EventTrigger.Entry Pointer(EventTriggerType type, UnityAction call)
	{
		var entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(e => call());
		return entry;
	}

	// A Stats filled to max on Start, with its warning threshold.
	static Stats Stat(float max, float warning)
	{
		// Held as object so the reflective Set calls write to the same instance that is cast back,
		// even if Stats is a value type.
		object stat = new Stats { triggeredEventValue = warning };
		return (Stats)stat.Set("maxValue", max).Set("currentValue", max);
	}
}
