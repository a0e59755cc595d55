// The level editor's tools and Main's progress buttons, pressed through the host.
using System.IO;
using System.Linq;
using FullInspector;
using UnityEngine;
using Xunit;

public class EditorTests
{
	// SAVE on a scratch level that exists in the level info, then the game scene loads it; the repo's files are put back.
	[Fact]
	public void SaveWritesTheLevelAndSetsItsCacheTarget()
	{
		// Both paths sit under Application.dataPath: the asset file holds the info for every
		// level, and SAVE is expected to write the level file named after levelName.
		string infoFile = Path.Combine(Application.dataPath, "LevelInfo.asset"), levelFile = Path.Combine(Application.dataPath, "Resources", "Levels", "editor test.txt");
		// The asset's text is read before anything runs, so the finally block can write it back
		// even when an assertion fails.
		string shipped = File.ReadAllText(infoFile);
		Play.Start("level editor");
		LevelMaker maker = Play.Get<LevelMaker>("LevelMaker");
		maker.levelName = "editor test";
		// An empty LevelInfoStruct gives the new level an entry in the dictionary that SAVE works
		// from; finally removes it again.
		maker.levelDictionary.dictionary["editor test"] = new LevelInfoStruct();
		try
		{
			Play.Run("inspector LevelMaker SAVE");
			// The first command sees the scene as laid out: nothing has moved or drawn its random direction.
			ActorInfo asteroid = SerializationHelpers.DeserializeFromContent<SceneInfo, FullSerializerSerializer>(File.ReadAllText(levelFile)).saveableActors[1].actorContainer[0];
			Assert.Equal(new Vector3(-6, -4, 0), asteroid.trans.position);
			Assert.Equal(Quaternion.identity, asteroid.trans.rotation);
			Assert.Equal(1, asteroid.rdmDir);
			// A separate instance named LevelInfo is restored and read, so the cacheTarget checks
			// look at that instance rather than at maker.levelDictionary.
			var saved = ScriptableObject.CreateInstance<LevelInfoDictionary>();
			saved.name = "LevelInfo";
			saved.RestoreState();
			Assert.Equal(1, saved.dictionary["editor test"].cacheTarget);
			// The four missions keep their targets of 1, 1, 2 and 3, so SAVE rewrote the asset
			// without disturbing the other entries.
			Assert.Equal(new[] { 1, 1, 2, 3 }, new[] { "mission 0", "mission 1", "mission 2", "mission 3" }.Select(m => saved.dictionary[m].cacheTarget));

			// The game scene reads LevelName from prefs, and keepPrefs carries it across the scene
			// start.
			PlayerPrefs.SetString("LevelName", "editor test");
			Play.Start("game", keepPrefs: true);
			Play.Run("wait 0.1");
			Assert.Contains("Cargo: 1", Play.Screen());
			Assert.Equal(new Vector3(-23, -10, 0), Play.Find("Ship").transform.position);
			Assert.Equal(new Vector2(60, 40), GameObject.FindGameObjectWithTag("MainBoundary").GetComponent<BoxCollider2D>().size);
			// Skip(1) drops the Pickups transform itself, because GetComponentsInChildren returns
			// the parent's own component first.
			Assert.Equal(new[] { "Fuel(Clone)", "Cache(Clone)" }, Play.Find("Pickups").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
			Assert.Equal(new Vector3(20, 10, 0), Play.Find("Cache(Clone)").transform.position);
			Assert.Equal(5, Play.Find("Obstacles").transform.childCount);
			Assert.Equal(2, Play.Get<Rigidbody2D>("Asteroid(Clone)").mass);
		}
		finally
		{
			// Cleanup runs whether or not the asserts pass: the in-memory entry, the asset text
			// and the written level file are all undone.
			maker.levelDictionary.dictionary.Remove("editor test");
			File.WriteAllText(infoFile, shipped);
			File.Delete(levelFile);
		}
	}

	[Fact]
	public void GeneratorPlacesPlayerPlanetAtmosphereAndIteration3()
	{
		Play.Start("level editor");
		LevelGenerator generator = Play.Get<LevelGenerator>("LevelGenerator");
		// Parking the player at (99, 99) first means that finding it on a spawn point afterwards
		// shows GenerateStartAndGoal moved it.
		generator.player.transform.position = new Vector3(99, 99, 0);
		Play.Run("inspector LevelGenerator GenerateStartAndGoal", "inspector LevelGenerator GenerateBackground", "inspector LevelGenerator GenerateAtmosphere", "inspector LevelGenerator GenerateIteration3");
		Assert.Contains(generator.player.transform.position, generator.spawnPoints.Select(s => s.position));
		Transform planet = Play.Find("Background").transform.GetChild(0);
		Assert.Equal("Planet(Clone)", planet.name);
		Assert.True(planet.position.magnitude <= generator.radius);
		// Single also fails if a generator left two objects with the same prefix.
		Assert.Equal(Vector3.zero, Host.Objects.Single(o => o.name.StartsWith("Atmosphere")).transform.position);
		Assert.Equal(Vector3.zero, Host.Objects.Single(o => o.name.StartsWith("Iteration 3")).transform.position);
	}

	[Fact]
	public void TestasFillsItsDictionaryFromTheList()
	{
		Play.Start("level editor");
		TEST test = Play.Get<TEST>("TEST");
		// The dictionary starts empty, so equality afterwards can only come from TESTas.
		Assert.Empty(test.pd.prefabDictionary);
		Play.Run("inspector TEST TESTas");
		// Both sides are sorted by key, so the comparison ignores insertion order.
		Assert.Equal(Prefabs.Dictionary.prefabDictionary.OrderBy(p => p.Key), test.pd.prefabDictionary.OrderBy(p => p.Key));
	}

	// The editor scene's Main unlocks every mission at Awake; its buttons reset and unlock again, and the map shows every node.
	[Fact]
	public void MainResetsAndUnlocksProgress()
	{
		Play.Start("level editor");
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocks"));
		// An extra key shows that ResetAllPlayerPref clears more than the unlock count.
		PlayerPrefs.SetInt("no fuel", 1);
		Play.Run("inspector Main ResetAllPlayerPref");
		Assert.False(PlayerPrefs.HasKey("LevelUnlocks") || PlayerPrefs.HasKey("no fuel"));
		Play.Run("inspector Main UnlockAllMissions");
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocks"));
		Play.Start("mission select", keepPrefs: true);
		Play.Run("wait 0.1");
		// Node 3 drawn as an image on the map shows that the restored count of 3 is read there.
		Assert.Contains("mission 3 [image", Play.Screen());
	}
}
