// The host's scene code: the two tutorials, "Tutorial yb 2" (mission 0) and "gate tutorial", around the shared mission rig.
using UnityEngine;

public static partial class Scenes
{
	// Tutorial sensors sit on a layer that ignores the player's collection trigger and feet (a project setting), so only its body counts.
	const int TutorialLayer = 8;

	static readonly string[][] DialoguePages =
	{
		new[] { "WELCOME, PILOT. This is your training flight.", "Fly through the waypoints in order: the marker and your compass show the next one." },
		new[] { "Cargo ahead! Your compass now points at it.", "Fly over the cargo to pick it up, mind the rocks, then bring it home through the ship door." },
		new[] { "This is a parking ring.", "Hold your craft inside it until it has grown full." },
	};

	// Mission 0: waypoints in order, dialogues, the cargo, the wheel and the way home.
	static void Tutorial()
	{
		MainObject();
		var rig = new Rig();
		rig.Player.cacheTarget = 1;
		rig.Navigator.isTutorial = true;
		foreach (GameObject arrow in rig.Navigator.arrows)
			arrow.GetComponent<TextMesh>().text = arrow.GetComponent<TextMesh>().text.Replace("cargo", "next");
		Tutorial1LevelBlueprint t = Build.Make("Tutorial1LevelBlueprint").AddComponent<Tutorial1LevelBlueprint>();
		t.uiMgr = rig.Ui;
		t.pauseScreenPanel = rig.Pause;
		t.cacheTarget = rig.Cargo;
		t.playerBP = rig.Player;
		t.playerCompass = rig.Navigator;

		Vector2[] points = { new Vector2(0, 10), new Vector2(12, 14), new Vector2(24, 8), new Vector2(24, -4) };
		t.waypointContainer = new GameObject[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			t.waypointContainer[i] = Marked(Sensor("Waypoint " + (i + 1), points[i].x, points[i].y, 2, 2), "waypoint " + (i + 1)).Tagged("Tutorial Waypoint");
			t.waypointContainer[i].GetComponent<Collider2D>().enabled = i == 0;
		}
		t.currentWaypointIndicator = Marked(Build.Make("Waypoint Indicator").At(points[0].x, points[0].y), "[ next waypoint ]");
		t.waypointVanishEffect = Build.Make("Waypoint Vanish", null, typeof(Animator), typeof(SpriteRenderer));

		GameObject box = Build.Canvas("Dialogue Box").gameObject;
		TutorialDialogueScript dialogue = Build.Make("Tutorial Dialogue").AddComponent<TutorialDialogueScript>();
		dialogue.joysticks = rig.LeftStick.transform.parent.GetComponent<JoystickRepositioner>();
		Vector2[] at = { Vector2.zero, new Vector2(24, -8), new Vector2(-12, 0) };
		for (int d = 0; d < DialoguePages.Length; d++)
		{
			var pages = new ListWrapper { nestedList = new System.Collections.Generic.List<GameObject>() };
			for (int p = 0; p < DialoguePages[d].Length; p++)
				pages.nestedList.Add(Build.Text("Dialogue " + d + " Page " + (p + 1), box, DialoguePages[d][p]).gameObject);
			dialogue.dialogues.Add(pages);
			Sensor("Tutorial Trigger " + d, at[d].x, at[d].y, 2, 2).Tagged("Tutorial Trigger").AddComponent<Index>().index = d;
		}
		t.tut = dialogue;

		t.tutorialCollectWinItemTrigger = Sensor("Collect Item Trigger", 14, -14, 8, 6);
		Object.Instantiate(Prefabs.Dictionary.prefabDictionary["Cache"]).At(14, -16);
		t.asteroidGroup = Build.Make("Asteroid Group").At(14, -22).Off();
		for (int i = 0; i < 3; i++)
		{
			GameObject rock = Object.Instantiate(Prefabs.Dictionary.prefabDictionary["Asteroid"]);
			rock.transform.SetParent(t.asteroidGroup.transform, false);
			rock.At(4 * i - 4, i == 1 ? -2 : 0);
		}

		GameObject mobile = Build.Make("Mobile Hints", rig.Hud, typeof(RectTransform));
		t.onlyShowOnMobiles = mobile;
		t.leftJoyTutBox = Build.Text("Left Joystick Box", mobile, "drag on this side to turn").gameObject.At(200, 200);
		t.rightJoyTutBox = Build.Text("Right Joystick Box", mobile, "drag on this side to thrust").gameObject.At(1080, 200);
		t.onlyShowOnPC = Build.Text("PC Hints", rig.Hud, "W/S: thrust, A/D: turn, click: grapple hook, Escape: pause").gameObject;

		TutorialWheelScript wheel = Marked(Sensor("Wheel", -12, 6, 3, 3, typeof(TutorialWheelScript)), "( park here )").GetComponent<TutorialWheelScript>();
		wheel.originalScale = Vector3.one;
		wheel.finalScale = new Vector3(2, 2, 1);
	}

	// The stay-in-box lesson: waiting in the box closes the gate, counts down and opens it; past it, the collect trigger.
	static void GateTutorial()
	{
		MainObject();
		new Rig();
		TutorialLevelBlueprint t = Build.Make("TutorialLevelBlueprint").AddComponent<TutorialLevelBlueprint>();
		t.tutorialStayInBoxTrigger = Marked(Sensor("Stay Box", 0, 8, 3, 3), "stay in the box for 5 seconds");
		GameObject gate = Build.Make("Gate", null, typeof(Animator)).At(0, 14);
		GameObject wall = Marked(Build.Make("Gate Collider", gate), "===== gate closed =====").Off();
		Prefabs.Box(wall, 8, 1, false);
		TextMesh count = Build.Make("Countdown", null, typeof(MeshRenderer)).At(0, 11).AddComponent<TextMesh>();
		count.GetComponent<MeshRenderer>().enabled = false;
		t.Set("gate1Animator", gate.GetComponent<Animator>()).Set("gateCollider", wall).Set("stayInTriggerTimerTxtBox", count);
		t.Set("sectorAnimator", Build.Make("Sector", null, typeof(Animator)).At(0, 8).GetComponent<Animator>());
		t.tutorialCollectWinItemTrigger = Marked(Sensor("Collect Trigger", 0, 22, 4, 4), "collect point");
		t.tutorialLineSetToDisappear = Marked(Build.Make("Tutorial Line", null, typeof(LineRenderer)), "- - - follow the line through the gate - - -");
	}

	// A trigger box on the tutorial layer that reports to the scene's LevelBlueprint (or to the given script).
	static GameObject Sensor(string name, float x, float y, float w, float h, System.Type script = null)
	{
		GameObject go = Build.Make(name, null, script ?? typeof(SendCollisionMsg)).At(x, y);
		go.layer = TutorialLayer;
		Physics2D.IgnoreLayerCollision(TutorialLayer, Prefabs.NoBlast);
		Prefabs.Box(go, w, h, true);
		return go;
	}

	static GameObject Marked(GameObject go, string text)
	{
		go.AddComponent<TextMesh>().text = text;
		return go;
	}
}
