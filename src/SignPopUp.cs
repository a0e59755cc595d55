/*
 * Turns this object every frame to match the player's rotation.
 */
using UnityEngine;

public class SignPopUp : MonoBehaviour
{
	private Transform cachedTransform;

	void Awake()
	{
		cachedTransform = transform;
	}
	void Update()
	{
		cachedTransform.rotation = PlayerBlueprint.Instance.transform.rotation;
	}
}
