// The host's level editor scene: built in code in place of Unity's scene file.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static GameObject[] atmospheres, iterations;

	// Laid out as mission 1: a fuel pickup, one cache, a few asteroids and debris. Press SAVE before any
	// wait, as in the editor where nothing has moved yet.
	static void LevelEditor()
	{
		MainObject().unlockAllLevels = true;
		GameObject player = Build.Make("Player").Tagged("Player").At(-20, -8);
		Build.Make("Ship").At(-23, -10);
		BoxCollider2D boundary = Build.Make("Boundary").Tagged("MainBoundary").AddComponent<BoxCollider2D>();
		boundary.isTrigger = true;
		boundary.size = new Vector2(60, 40);
		GameObject pickups = Build.Make("Pickups"), obstacles = Build.Make("Obstacles");
		Place(pickups, "Fuel", 0, 6);
		Place(pickups, "Cache", 20, 10);
		Place(obstacles, "Asteroid", -6, -4);
		Place(obstacles, "Asteroid", 8, -9);
		Place(obstacles, "Asteroid", 12, 4);
		Place(obstacles, "Debris", -12, 8);
		Place(obstacles, "Debris", 4, 13);

		LevelMaker maker = Build.Make("LevelMaker").AddComponent<LevelMaker>();
		maker.levelName = "mission 1";
		maker.levelDictionary = Build.LevelInfo;
		maker.prefabDictionary = Prefabs.Dictionary;
		maker.sceneParents = new List<Transform> { pickups.transform, obstacles.transform };

		LevelGenerator generator = Build.Make("LevelGenerator").AddComponent<LevelGenerator>();
		GameObject spawns = Build.Make("Spawn Points");
		generator.player = player;
		generator.spawnPoints = new[] { Build.Make("Spawn 1", spawns).At(-20, -8), Build.Make("Spawn 2", spawns).At(20, -12), Build.Make("Spawn 3", spawns).At(-18, 12) }.Select(s => s.transform).ToArray();
		generator.planets = new[] { Prefabs.Dictionary.prefabDictionary["Planet"] };
		generator.radius = 25;
		generator.atmosphere = Blanks(ref atmospheres, "Atmosphere 1", "Atmosphere 2");
		generator.iteration_3 = Blanks(ref iterations, "Iteration 3 a", "Iteration 3 b");

		TEST test = Build.Make("TEST").AddComponent<TEST>();
		test.pd = ScriptableObject.CreateInstance<PrefabDictionary>();
		test.list_ = Prefabs.Dictionary.prefabDictionary.Values.ToList();
	}

	// A copy of a level prefab, named by its key as LevelMaker saves it.
	static void Place(GameObject parent, string key, float x, float y)
	{
		var copy = (GameObject)Object.Instantiate(Prefabs.Dictionary.prefabDictionary[key], new Vector3(x, y, 0), Quaternion.identity);
		copy.name = key;
		copy.transform.SetParent(parent.transform, true);
	}

	// Blank prefabs (missing art), built once and rebuilt when the host has destroyed them.
	static GameObject[] Blanks(ref GameObject[] cache, params string[] names)
	{
		if (cache == null || cache.Any(p => !p))
			cache = names.Select(n => Prefabs.Asset(n, "Untagged", 0, false)).ToArray();
		return cache;
	}
}
