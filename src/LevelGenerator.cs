/*
 * Inspector buttons that randomize the level layout. Each picks a random entry from its array and
 * either places the player at a spawn point or instantiates a planet, atmosphere or iteration_3
 * prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using FullInspector;
using fiComponent = FullInspector.BaseBehavior;
using DarkTonic.MasterAudio;
public class LevelGenerator : fiComponent
{

	public GameObject player;

	public Transform[] spawnPoints;

	public int winItems, fuelItems;

	public GameObject[] planets;
	public float radius;
	public GameObject[] atmosphere;

	public GameObject[] iteration_3;

	[InspectorButton("Generate start & goal")]
	public void GenerateStartAndGoal()
	{
		// Player
		int temp = UnityEngine.Random.Range(0,spawnPoints.Length);

		// Position and rotation come from the same spawn point.
		player.transform.position = spawnPoints[temp].position;
		player.transform.rotation = spawnPoints[temp].rotation;
	}

	[InspectorButton("Generate background")]
	public void GenerateBackground()
	{
		int temp = UnityEngine.Random.Range(0,planets.Length);
		// Planet lands at a random point within radius of this object, as its gizmo shows.
		Transform planetTemp = (Instantiate(planets[temp], (Vector2)transform.position + UnityEngine.Random.insideUnitCircle * radius, Quaternion.identity) as GameObject).transform;

		// Each call makes a new Background holder, so repeated clicks leave several.
		Transform parent = new GameObject("Background").transform;
		planetTemp.parent = parent;

	}

	[InspectorButton("Generate atmosphere")]
	public void GenerateAtmosphere()
	{
		int temp = UnityEngine.Random.Range(0,atmosphere.Length);
		// Atmosphere and iteration_3 prefabs are placed at the world origin, not at this object.
		Instantiate(atmosphere[temp],Vector2.zero,Quaternion.identity);
	}

	[InspectorButton("Generate iteration 3")]
	public void GenerateIteration3()
	{
		int temp = UnityEngine.Random.Range(0,iteration_3.Length);
		Instantiate(iteration_3[temp],Vector2.zero,Quaternion.identity);
	}

	public void OnDrawGizmosSelected()
	{
		// Shows the planet scatter radius.
		Gizmos.DrawWireSphere(transform.position,radius);
	}
}
