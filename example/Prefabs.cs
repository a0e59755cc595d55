// The host's scene code: the game's prefabs, built once as prefab assets and rebuilt after Host.Reset destroys them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

public static class Prefabs
{
	// Mine blasts reach colliders on Default; the player's trigger and feet and the mines' detection sit on Ignore Raycast.
	public const int Blast = 0, NoBlast = 2;
	static PrefabDictionary dictionary;
	static Transform explosion, fuelSign, cacheSign, goHomeSign, comet;

	public static PrefabDictionary Dictionary { get { Ensure(); return dictionary; } }
	public static Transform Explosion { get { Ensure(); return explosion; } }
	public static Transform FuelSign { get { Ensure(); return fuelSign; } }
	public static Transform CacheSign { get { Ensure(); return cacheSign; } }
	public static Transform GoHomeSign { get { Ensure(); return goHomeSign; } }
	public static Transform Comet { get { Ensure(); return comet; } }

	static void Ensure()
	{
		// Rebuilds everything once Host.Reset has destroyed the explosion.
		if (dictionary != null && explosion)
			return;
		// The explosion must exist first, because Blaster and MakeComet read the field directly,
		// not through the property.
		explosion = Asset("Explosion", "Untagged", 0, false, typeof(Animator), typeof(TextMesh)).transform;
		explosion.GetComponent<TextMesh>().text = "*BOOM*";
		fuelSign = Sign("Fuel Sign", "+40 FUEL");
		cacheSign = Sign("Cache Sign", "CARGO COLLECTED");
		goHomeSign = Sign("Go Home Sign", "RETURN TO SHIP");
		// The comet must exist before the dictionary, because CometRain reads the comet field.
		comet = MakeComet().transform;
		dictionary = ScriptableObject.CreateInstance<PrefabDictionary>();
		dictionary.name = "PrefabDictionary";
		foreach (GameObject p in new[] { Asteroid(), Debris(), Asset("Fuel", "Objects", 1, true), Cache(), SpaceMine(), Mine(), CometRain(), Planet(), GravityStage(), GravityReset() })
			dictionary.prefabDictionary[p.name] = p;
	}

	// A prefab asset (marked first, so nothing in it wakes) with a blank sprite and, if size > 0, a box collider of that size.
	public static GameObject Asset(string name, string tag, float size, bool trigger, params Type[] types)
	{
		var go = new GameObject(name) { tag = tag };
		Host.Prefab(go);
		foreach (Type t in types)
			go.AddComponent(t);
		go.AddComponent<SpriteRenderer>().sprite = Build.Blank(name);
		// Size 0 means no collider. GravityStage and GravityReset add their own non-square boxes.
		if (size > 0)
			Box(go, size, size, trigger);
		return go;
	}

	public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	// A floating body: a Rigidbody2D without gravity.
	static GameObject Floating(GameObject go, float mass = 1)
	{
		Rigidbody2D rb = go.GetComponent<Rigidbody2D>() ?? go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0;
		rb.mass = mass;
		return go;
	}

	// A child box whose LinkToLevelBlueprint passes trigger enter/exit on (method groups, so copies call their own copy).
	public static GameObject Trigger(string name, GameObject parent, float w, float h, UnityAction<Collider2D> enter, UnityAction<Collider2D> exit = null)
	{
		GameObject go = Build.Make(name, parent);
		Box(go, w, h, true);
		LinkToLevelBlueprint link = go.AddComponent<LinkToLevelBlueprint>();
		Event<LinkToLevelBlueprint.TriggerEvent>(link, "m_OnTriggerEnter").AddListener(enter);
		if (exit != null)
			Event<LinkToLevelBlueprint.TriggerEvent>(link, "m_OnTriggerExit").AddListener(exit);
		return go;
	}

	// A child box whose LinkToLevelBlueprint passes collision enter on.
	public static GameObject Solid(string name, GameObject parent, float w, float h, UnityAction<Collision2D> enter)
	{
		GameObject go = Build.Make(name, parent);
		Box(go, w, h, false);
		Event<LinkToLevelBlueprint.CollisionEvent>(go.AddComponent<LinkToLevelBlueprint>(), "m_OnCollisionEnter").AddListener(enter);
		return go;
	}

	static T Event<T>(LinkToLevelBlueprint link, string field)
	{
		// The event fields are private and found by name. A renamed field makes GetField return
		// null and this throws.
		return (T)typeof(LinkToLevelBlueprint).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(link);
	}

	static Transform Sign(string name, string text)
	{
		GameObject go = Asset(name, "Untagged", 0, false, typeof(SignPopUp), typeof(TextMesh));
		go.GetComponent<TextMesh>().text = text;
		return go.transform;
	}

	static Sprite[] Sprites(string name) { return new[] { Build.Blank(name + " 1"), Build.Blank(name + " 2"), Build.Blank(name + " 3") }; }

	static GameObject Asteroid()
	{
		GameObject go = Floating(Asset("Asteroid", "Asteroid", 1.5f, false, typeof(AsteroidMovement)), 2);
		go.GetComponent<AsteroidMovement>().randomDirection = 1;
		return go;
	}

	static GameObject Debris() { return Floating(Asset("Debris", "Debris", 1, false), 0.5f); }

	static GameObject Cache() { return Asset("Cache", "WinItem", 1, true, typeof(Animation), typeof(ObjBeepSound)); }

	static GameObject SpaceMine()
	{
		GameObject go = Floating(Asset("Space Mine", "Untagged", 0, false, typeof(Animator)));
		SpaceMineBlueprint mine = go.AddComponent<SpaceMineBlueprint>();
		mine.velocity = 6;
		mine.timeToReachMaxSpeed = 2;
		mine.rotationDuration = 1;
		Blaster(mine);
		// Detection is 16 x 16 on NoBlast, so the mine's own blast does not reach it.
		Trigger("Detection", go, 16, 16, mine.PlayerDetected, mine.SomethingEscapedRange).layer = NoBlast;
		Trigger("Payload", go, 1, 1, mine.PayloadCollided);
		return go;
	}

	static GameObject Mine()
	{
		GameObject go = Asset("Mine", "Untagged", 1, false, typeof(Animator));
		Blaster(go.AddComponent<ExplodeWhenHit>()).Set("targetTag", "Player");
		return go;
	}

	// The blast settings both mines share.
	static T Blaster<T>(T mine) where T : MonoBehaviour
	{
		// The mask is 1 << 0 = 1, so only colliders on layer Blast take damage.
		return mine.Set("areaOfEffectRadius", 5f).Set("explosionForce", 300f).Set("explosionEffect", explosion).Set("damageableLayer", new LayerMask[] { 1 << Blast });
	}

	static GameObject MakeComet()
	{
		GameObject go = Floating(Asset("Comet", "Untagged", 0.8f, true, typeof(Projectile), typeof(TextMesh)));
		go.GetComponent<TextMesh>().text = "comet";
		go.GetComponent<Projectile>().explosionEffect = explosion;
		go.GetComponent<Projectile>().damage = 10;
		CometBlueprint cb = go.AddComponent<CometBlueprint>();
		cb.sprites = Sprites("Comet");
		cb.randomMinSpeedRange = 6;
		cb.randomMaxSpeedRange = 10;
		return go;
	}

	// Three spawn points above one another; comets fly along their right, +x.
	static GameObject CometRain()
	{
		GameObject go = Asset("Comet Rain", "Untagged", 0, false);
		RainOfComets rain = go.AddComponent<RainOfComets>();
		rain.cometPrefab = comet;
		rain.listOfPositions = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < 3; i++)
			rain.listOfPositions.Add(Build.Make("Spawn Point " + (i + 1), go).At(0, 3 * i - 3).transform);
		rain.warningTime = 2;
		rain.interval = 5;
		rain.startingDelay = 3;
		rain.randomSpeed = new Vector2(6, 10);
		rain.sprites = Sprites("Comet");
		rain.averageDirection = new Vector2(1, 0);
		return go;
	}

	// Circles its "Rotate Point" child, which stays put in the world while the planet turns around it.
	static GameObject Planet()
	{
		GameObject go = Asset("Planet", "Untagged", 3, false);
		PlanetGravity planet = go.AddComponent<PlanetGravity>();
		// The rotate point sits 8 units to the planet's left.
		planet.rotatePoint = Build.Make("Rotate Point", go).At(-8, 0);
		planet.minForce = 5;
		planet.maxForce = 15;
		planet.direction = 1;
		planet.pullRadius = 6;
		return go;
	}

	static GameObject GravityStage()
	{
		GameObject go = Asset("Gravity Stage", "Untagged", 0, false, typeof(GravityStage));
		Box(go, 10, 20, true);
		return go;
	}

	static GameObject GravityReset()
	{
		GameObject go = Asset("Gravity Reset", "Untagged", 0, false);
		Box(go, 10, 2, true);
		// The reset's start point sits 20 units above it.
		go.AddComponent<GravityStageReset>().start = Build.Make("Start", go).At(0, 20).transform;
		return go;
	}
}
