using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps despawned copies of each prefab for reuse; Spawn sends OnSpawned to the copy every time.
/// </summary>
public class PoolManager : MonoBehaviour
{
	private static PoolManager instance = null;
	private Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();
	private Dictionary<Transform, Transform> prefabOfCopy = new Dictionary<Transform, Transform>();

	public static PoolManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Lazy lookup; a scene without one gets a new pool object.
				instance = GameObject.FindObjectOfType<PoolManager>();
				if (instance == null)
					instance = new GameObject("PoolManager").AddComponent<PoolManager>();
			}
			return instance;
		}
	}

	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		if (!pools.ContainsKey(prefab))
			pools[prefab] = new List<Transform>();
		List<Transform> pool = pools[prefab];
		// Copies destroyed with their scene are not handed out again.
		pool.RemoveAll(t => t == null);

		Transform copy;
		if (pool.Count > 0)
		{
			copy = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			copy.position = position;
			copy.rotation = rotation;
			copy.gameObject.SetActive(true);
		}
		else
		{
			copy = (Transform)Instantiate(prefab, position, rotation);
			prefabOfCopy[copy] = prefab;
		}
		copy.gameObject.SendMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
		return copy;
	}

	public void Despawn(Transform copy)
	{
		if (!copy.gameObject.activeSelf)
			return;
		copy.gameObject.SetActive(false);
		pools[prefabOfCopy[copy]].Add(copy);
	}
}
