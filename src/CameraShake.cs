using UnityEngine;
using FullInspector;
using fiComponent = FullInspector.BaseBehavior;

/// <summary>
/// Shakes a transform around where it sat at enable time, then turns itself off.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float shakeAmount = 0.7f;

	public float decreaseFactor = 1;

	public Transform camTransform;

	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.

	public float shake;

	// How long the object should shake for.

	private Vector3 originalPos;

	void Awake ()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent (typeof(Transform)) as Transform;
		}
	}

	void OnEnable ()
	{
		// Stores the rest position; moving the camera while the shake runs will be undone.
		originalPos = camTransform.localPosition;
	}

	void Update ()
	{
		if (shake > 0)
		{
			// Two separate calls, so x and y come from different random points.
			camTransform.localPosition = originalPos + new Vector3(Random.insideUnitCircle.x, Random.insideUnitCircle.y, 0) * shakeAmount;
			// The shake runs for shake divided by decreaseFactor seconds.
			shake -= Time.deltaTime * decreaseFactor;

		}
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
			this.enabled = false;
			// Sets shake ready for the next enable, so that shake lasts shakeAmount time units.
			shake = shakeAmount;
		}
	}
}
