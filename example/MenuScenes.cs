// The host's scene code: splash, main menu and mission select, built in code in place of Unity's scene files.
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Index i is mission i. Each entry also needs nodeAt[i] and a level-info entry named "mission
	/// i".
	/// </summary>
	static readonly string[] briefs = {
		"Learn to fly the craft, pick up cargo and bring it home to the ship.",
		"A quiet sector: find the cargo among the asteroids and return before the fuel runs out.",
		"Mines drift between the two caches. Keep your distance and watch the navigator.",
		"Comets rain on the field. Grab all three caches and get back in one piece.",
	};
	/// <summary>
	/// Needs at least as many entries as briefs.
	/// </summary>
	static readonly Vector2[] nodeAt = { new Vector2(-300, -80), new Vector2(100, 60), new Vector2(500, -40), new Vector2(900, 100) };
	/// <summary>
	/// Kept across scene builds, so the prefabs are made once per Host.Reset.
	/// </summary>
	static GameObject[] loadingScreens;

	static void Splash()
	{
		MainObject();
		Build.Make("MasterAudio", null, typeof(MasterAudio), typeof(EZ_Core.DontDestroyOnLoad));
		Build.Make("Logger", null, typeof(Logger), typeof(EZ_Core.DontDestroyOnLoad));
		GameObject canvas = Build.Canvas("Splash Canvas").gameObject;
		UIManager ui = canvas.AddComponent<UIManager>();
		UITimeLine timeLine = canvas.AddComponent<UITimeLine>();
		timeLine.nextLevelName = "main menu";
		foreach (string logo in new[] { "Studio Logo", "Game Logo" })
		{
			Image img = Build.Image(logo, canvas);
			// Logos start fully transparent. The curve rises from 0 to 1 at 0.75 s and returns to
			// 0 at 1.5 s.
			img.color = new Color(1, 1, 1, 0);
			ui.uiPanels_fromEditor.Add(img.gameObject);
			timeLine.uiElements.Add(new Node { go = img.gameObject, animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.75f, 1), new Keyframe(1.5f, 0)) });
		}
	}

	static void MainMenu()
	{
		MainObject();
		Build.Make("Quit", null, typeof(QuitScript));
		GameObject canvas = Build.Canvas("Main Menu Canvas").gameObject;
		MainMenuLevelBlueprint bp = canvas.AddComponent<MainMenuLevelBlueprint>();
		// This Panel is the Scenes helper, which does no registering. The blueprint's panel list
		// is set at the end instead.
		GameObject start = Panel("Start Panel", canvas);
		Build.Image("Game Logo", start).gameObject.At(0, 200);
		GameObject settings = SettingsPanel(canvas, bp, bp.SettingOnEnable, bp.OnSFXSwitchToggleChange, bp.OnMusicSwitchToggleChange, bp.OnJoystickSwitchToggleChange, null);
		GameObject overlay = Panel("Control Overlay", canvas).Off();
		ChangeTextBasedOnPlatform controls = Build.Text("Controls Text", overlay).gameObject.AddComponent<ChangeTextBasedOnPlatform>();
		controls.pcText = "W/S: THRUST  A/D: TURN  CLICK: GRAPPLE  ESC: PAUSE";
		controls.mobileText = "STICKS: TURN AND THRUST  BOOST: HOLD  TAP: GRAPPLE";
		Build.Button("Close", overlay, bp.deactivateControlOverlay);
		Build.Button("Missions", start, () => bp.LaunchScene("mission select")).gameObject.At(0, 60);
		Build.Button("Settings", start, () => bp.ActivatePanel(settings)).gameObject.At(0, 0);
		Build.Button("Controls", start, bp.activateControlOverLay).gameObject.At(0, -60);
		Build.Button("Gate Tutorial", start, () => bp.LaunchScene("gate tutorial")).gameObject.At(0, -120);
		Build.Button("Exit", start, bp.ExitApplication).gameObject.At(0, -180);
		Build.Button("Back", settings, () => bp.ActivatePanel(start));
		bp.controlOverlay = overlay;
		bp.startingPanelVisible = start;
		// The overlay is left off this list; it is reached through controlOverlay.
		bp.uiPanels_fromEditor = new List<GameObject> { start, settings };
	}

	static void MissionSelect()
	{
		MainObject();
		GameObject canvas = Build.Canvas("Mission Select Canvas").gameObject;
		MissionSelectLevelBlueprint bp = canvas.AddComponent<MissionSelectLevelBlueprint>();
		bp.timeLength = 0.5f;
		bp.radius = 40;
		bp.levelInfo = Build.LevelInfo;
		bp.ad = Build.Achievements;
		bp.loadingScreen = LoadingScreens();
		GameObject decoy = Panel("Map Decoy", canvas);
		Build.Image("Background", decoy).gameObject.AddComponent<backgroundReadjustor>().targetRes = new Vector2(1024, 768);
		GameObject map = Panel("Map", canvas);
		bp.decoyRectTrans = (RectTransform)decoy.transform;
		bp.mapRectTrans = (RectTransform)map.transform;
		bp.center = (RectTransform)Panel("Center", canvas).At(-160, 0).transform;
		var nodes = new List<GameObject>();
		var titles = new List<GameObject>();
		for (int i = 0; i < briefs.Length; i++)
		{
			string name = "mission " + i;
			Button node = Build.Button(name, map);
			node.onClick.AddListener(() => bp.FocusTarget(node.gameObject));
			nodes.Add(node.gameObject.At(nodeAt[i].x, nodeAt[i].y));
			node.gameObject.AddComponent<Animator>();
			// Throws if the level info has no entry for "mission i".
			titles.Add(Build.Text(name + " title", map, bp.levelInfo.dictionary[name].title).gameObject.At(nodeAt[i].x, nodeAt[i].y - 60));
			if (i > 0)
				Build.Image("connection " + i, map).gameObject.At((nodeAt[i - 1].x + nodeAt[i].x) / 2, (nodeAt[i - 1].y + nodeAt[i].y) / 2).AddComponent<MissionConnection>().dependantOn = node.gameObject;
		}
		// These fields are set by their string names, so renaming them on the blueprint breaks
		// this.
		bp.Set("missionNodeArray_", nodes).Set("missionTitleArray_", titles);

		GameObject side = Panel("Side Menu", canvas).At(440, 0);
		bp.missionSelectSideMenuAnimator = side.AddComponent<Animator>();
		bp.missionTitleText = Animated(Build.Text("Mission Title", side)).At(0, 300).GetComponent<Text>();
		bp.missionBriefTitleText = Animated(Build.Text("Brief Title", side)).At(0, 250).GetComponent<Text>();
		// All briefs share one position, one per mission in briefs order.
		bp.Set("missionBriefArray_", briefs.Select((b, i) => Animated(Build.Text("mission " + i, side, b)).At(0, 180).GetComponent<Text>()).ToList());
		bp.cacheTargetText = Animated(Build.Text("Cache Target", side)).At(-100, 80).GetComponent<Text>();
		// The targets sit at x = -20, 20 and 60. The list holds each icon's parent panel, not the
		// icon.
		bp.targetArray = Enumerable.Range(1, 3).Select(i => Animated(Build.Image("Target " + i + " Icon", Panel("Target " + i, side).At(-60 + 40 * i, 80))).transform.parent.gameObject).ToList();
		bp.bestTimeImage = Build.Image("Best Time Icon", side);
		bp.bestTimeImage.gameObject.At(-100, 20);
		bp.bestTimeText = Animated(Build.Text("Best Time", side)).At(20, 20).GetComponent<Text>();
		bp.fuelAch = Animated(Build.Image("Fuel Badge", side)).At(-80, -40).GetComponent<Image>();
		bp.healthAch = Animated(Build.Image("Health Badge", side)).At(0, -40).GetComponent<Image>();
		bp.mapAch = Animated(Build.Image("Map Badge", side)).At(80, -40).GetComponent<Image>();
		Button launch = Build.Button("Launch", side);
		launch.onClick.AddListener(() => bp.LaunchMission(launch));
		launch.gameObject.At(0, -200);

		bp.leftScroll = Build.Button("Left", canvas, () => bp.ScrollMission(-1));
		bp.rightScroll = Build.Button("Right", canvas, () => bp.ScrollMission(1));
		bp.leftScroll.gameObject.At(-560, 0);
		bp.rightScroll.gameObject.At(240, 0);
		Build.Button("Back", canvas, () => bp.LaunchScene("main menu")).gameObject.At(-580, 320);

		GameObject settings = SettingsPanel(canvas, bp, bp.SettingOnEnable, bp.OnSFXSwitchToggleChange, bp.OnMusicSwitchToggleChange, bp.OnJoystickSwitchToggleChange, "Mobile Settings");
		// The "Mobile Settings" name must match the group name passed to SettingsPanel just above.
		GameObject mobile = settings.transform.Find("Mobile Settings").gameObject, desktop = Panel("Desktop Settings", settings);
		bp.windowedToggle = Build.Toggle("Windowed", desktop, false, bp.OnWindowedSwitchToggleChange);
		bp.onlyShowOnMobile = new[] { mobile };
		bp.onlyShowOnConsole = new[] { desktop };
		Build.Button("Settings", canvas, () => settings.SetActive(true)).gameObject.At(580, 320);
		Build.Button("Close", settings, () => settings.SetActive(false));
	}

	static GameObject Panel(string name, GameObject parent) { return Build.Make(name, parent, typeof(RectTransform)); }

	static GameObject Animated(Component c)
	{
		c.gameObject.AddComponent<Animator>();
		return c.gameObject;
	}

	// Two label objects, the first shown for "on" by the blueprints.
	static GameObject[] Labels(GameObject parent, string on, string off)
	{
		return new[] { Build.Text(on, parent, on.ToUpper()).gameObject, Build.Text(off, parent, off.ToUpper()).gameObject };
	}

	// The menus' settings panel (starts hidden): sound, music and joystick toggles (the last in its own group if
	// named) with their labels, set on the blueprint's fields of those names; its OnEnable calls onEnable.
	static GameObject SettingsPanel(GameObject parent, LevelBlueprint bp, UnityAction onEnable, UnityAction<bool> sfx, UnityAction<bool> music, UnityAction<bool> joystick, string joystickGroup)
	{
		// With no group name, the joystick toggle and its labels go straight on the panel.
		GameObject panel = Panel("Settings Panel", parent).Off(), joy = joystickGroup == null ? panel : Panel(joystickGroup, panel);
		var enabled = new LinkToLevelBlueprint.BehaviourEvent();
		enabled.AddListener(onEnable);
		// m_OnEnable is a private field found by name, so renaming it on LinkToLevelBlueprint
		// breaks this.
		panel.AddComponent<LinkToLevelBlueprint>().Set("m_OnEnable", enabled);
		// Each field name must match the blueprint's own. In each label pair, index 0 is the "on"
		// label.
		bp.Set("sfxToggle", Build.Toggle("Sound", panel, true, sfx)).Set("sfxLabel", Labels(panel, "Sound On", "Sound Off"))
			.Set("musicToggle", Build.Toggle("Music", panel, true, music)).Set("musLabel", Labels(panel, "Music On", "Music Off"))
			.Set("joystickToggle", Build.Toggle("Joystick", joy, false, joystick))
			.Set("joystickLeftLabel", Labels(joy, "Left Stick Turn", "Left Stick Thrust"))
			.Set("joystickRightLabel", Labels(joy, "Right Stick Turn", "Right Stick Thrust"));
		return panel;
	}

	// The two loading-screen prefabs (built once; Host.Reset destroys them): bar, text and a button that
	// starts the game, wired by method groups so each copy calls its own LoadingScreen.
	static GameObject[] LoadingScreens()
	{
		// A destroyed Unity object tests false, so the prefabs are rebuilt after Host.Reset
		// destroys them.
		if (loadingScreens == null || !loadingScreens[0])
			loadingScreens = new[] { LoadingScreen("Loading Screen A", "TIP: BOOSTING BURNS FUEL FAST"), LoadingScreen("Loading Screen B", "TIP: THE NAVIGATOR POINTS TO THE CARGO") };
		return loadingScreens;
	}

	static GameObject LoadingScreen(string name, string tip)
	{
		GameObject go = Build.Canvas(name).gameObject;
		// Marked as a prefab before any component is added, so nothing in it wakes.
		Host.Prefab(go);
		go.AddComponent<Animator>();
		LoadingScreen screen = go.AddComponent<LoadingScreen>();
		// Method groups bind to this screen, so each copy calls its own LoadingScreen.
		screen.panelBtn = Build.Button("Start Button", go, screen.DestroyLoadingScreen, screen.PressedToStart);
		screen.loadingBar = Build.Make("Loading Bar", go, typeof(RectTransform)).AddComponent<Slider>();
		screen.textLabel = Build.Text("Loading Text", go);
		Build.Text("Tip", go, tip);
		return go;
	}
}
