/*
 * Moves any non-Player collider that enters this trigger by an offset, relative to that object's
 * own axes.
 */
using UnityEngine;

public class GravityStageReset : MonoBehaviour 
{

	public Transform start;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag != "Player")
		{
			// This is an offset, not a target: x is twice start's x plus up to ±40, and y is this
			// object's y.
			col.transform.Translate(new Vector3(start.position.x  * 2 + Random.Range(-40f, 40f), this.transform.position.y, 0));
		}
	}
}
