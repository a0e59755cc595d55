/*
 * Gives a 2D body its starting spin and push once, in Start: a fixed or random angular velocity,
 * then a fixed or random impulse along the object's own right and up axes.
 */
using UnityEngine;

public class AsteroidMovement : MonoBehaviour
{
	private float spin;
	public bool SpinControl;

	public float randomDirection;
	public bool DirControl;

	public float MoveRight;
	public float MoveUp;

	public float SpinRandomAmt = 20;

	// Use this for initialization
	void Start () 
	{
		//Spin Control
		if(SpinControl == true)
		{
			// With SpinControl on, the spin is exactly SpinRandomAmt added to any existing angular
			// velocity, e.g. 20 degrees per second.
			GetComponent<Rigidbody2D>().angularVelocity += SpinRandomAmt;
		}
		if(SpinControl == false)
		{
			// Otherwise a random spin in [-SpinRandomAmt, SpinRandomAmt] is added, so 20 gives
			// anything from -20 to 20.
			spin = UnityEngine.Random.Range(-SpinRandomAmt, SpinRandomAmt);
			GetComponent<Rigidbody2D>().angularVelocity += spin;
		}

		//Direction Control
		if(DirControl == false)
		{
			randomDirection = UnityEngine.Random.Range(-randomDirection, randomDirection);
			// The impulse follows local axes, so the object's starting rotation turns the whole
			// push.
			gameObject.GetComponent<Rigidbody2D>().AddForce(gameObject.transform.right * randomDirection, ForceMode2D.Impulse);

			randomDirection = UnityEngine.Random.Range(-randomDirection, randomDirection);
			gameObject.GetComponent<Rigidbody2D>().AddForce(gameObject.transform.up * randomDirection, ForceMode2D.Impulse);
		}
		if(DirControl == true)
		{
			gameObject.GetComponent<Rigidbody2D>().AddForce(gameObject.transform.up * MoveUp, ForceMode2D.Impulse);
			gameObject.GetComponent<Rigidbody2D>().AddForce(gameObject.transform.right * MoveRight, ForceMode2D.Impulse);
		}
	}	
}
