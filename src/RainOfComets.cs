/*
 * Runs a repeating comet volley. After startingDelay it shows a warning sign and a navigator
 * marker for warningTime, then hides them. It spawns one pooled comet at each listed position with
 * a random sprite and speed, then waits interval before the next warning. With warningTime 2 and
 * interval 5, a volley lands every 7 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class RainOfComets : MonoBehaviour
{
	public Transform cometPrefab;
	public List<Transform> listOfPositions;
	public float warningTime;
	public float interval;
	public float startingDelay;
	public Vector2 randomSpeed;
	public Sprite[] sprites;
	public Animator warningSignAnim;
	public Vector2 averageDirection;
	public NavigatorArrow navArrow;


	IEnumerator Start()
	{
		// Both objects are looked up by name at start, overriding any inspector value.
		warningSignAnim = GameObject.Find("Warning sign").GetComponent<Animator>();
		navArrow = GameObject.Find("navigator").GetComponent<NavigatorArrow>();
		yield return new WaitForSeconds(startingDelay);
		while(true)
		{
			warningSignAnim.SetBool("activate",true);
			navArrow.ShowMeteorSign();

			yield return new WaitForSeconds(warningTime);
			warningSignAnim.SetBool("activate",false);
			navArrow.HideMeteorSign();

			// Started as its own coroutine so the loop's timing doesn't wait on it; all comets
			// spawn in the same frame.
			StartCoroutine(UnleashHell());
			yield return new WaitForSeconds(interval);
		}
	}

	IEnumerator UnleashHell()
	{
		for (int i = 0; i < listOfPositions.Count; i++)
		{
			Transform newComet = PoolManager.Instance.Spawn(cometPrefab,listOfPositions[i].position,listOfPositions[i].rotation);
			newComet.GetComponent<SpriteRenderer>().sprite = sprites[UnityEngine.Random.Range(0,sprites.Length)];
			Projectile script = newComet.GetComponent<Projectile>();
			// randomSpeed.x is the lowest speed and randomSpeed.y the highest.
			script.speed = UnityEngine.Random.Range(randomSpeed.x, randomSpeed.y);
			// The pool's spawn hook set the velocity from the old speed, so it is set again from the new one.
			newComet.GetComponent<Rigidbody2D>().velocity = newComet.right * script.speed;
		}
		yield return null;
	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawLine(transform.position,transform.position + new Vector3(averageDirection.x,averageDirection.y,0) * 100);
		for (int i = 0; i < listOfPositions.Count; i++)
		{
			Color temp = Gizmos.color;
			Gizmos.DrawCube(listOfPositions[i].position,new Vector3(1,1,1));
			Gizmos.color = Color.green;
			// Green shows the path length at the fastest speed, red at the slowest.
			Gizmos.DrawLine(listOfPositions[i].position, listOfPositions[i].position + listOfPositions[i].right * randomSpeed.y);
			Gizmos.color = Color.red;
			Gizmos.DrawLine(listOfPositions[i].position, listOfPositions[i].position + listOfPositions[i].right * randomSpeed.x);
			Gizmos.color = temp;
		}

	}
}
