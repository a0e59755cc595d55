/*
 * Rotates this object around rotatePoint at a speed in degrees per second that drifts toward a new
 * random target every ten seconds. The sign of direction sets the turning sense.
 */
using UnityEngine;
using System.Collections;

public class PlanetGravity : MonoBehaviour {

	public float force;


	public float pullRadius;

	public float minForce;
	public float maxForce;
	public GameObject rotatePoint;

	public int direction;

	Rigidbody2D[] children;
	float randomForce;
	float lastRandomForce;

	void Awake(){

	}
	void Start () {
		
		
		randomForce = Random.Range (minForce, maxForce);

		currentForce = randomForce;

		StartCoroutine (RepeatingForce (10));


	}
	float currentForce;
	float t;
	void Update () {
		
		// r is the seconds since the last new target, capped at 1. For example, half a second
		// after a new pick, each frame closes half the remaining gap, and from one second on the
		// speed simply equals the target.
		float r = (Time.time-t);
		if (r > 1)
			r = 1;

		currentForce = Mathf.Lerp (currentForce,randomForce,r);


		// The axis is Vector3.back times direction, so a negative direction reverses the spin and
		// 0 gives a zero axis.
		transform.RotateAround (rotatePoint.transform.position,(Vector3.back)*direction,currentForce*Time.deltaTime);
	}
		
	public void OnDrawGizmosSelected(){

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, pullRadius);
	}

	IEnumerator RepeatingForce(float delay)
	{
		for(;;)
		{	
			// Records when each target was picked, so Update can ramp the blend factor from there.
			t=Time.time;
			randomForce = Random.Range (minForce, maxForce);
			yield return new WaitForSeconds (delay);
		}
	}


}
