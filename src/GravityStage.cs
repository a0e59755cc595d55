/*
 * Sets gravityScale to 0.1 on any Asteroid-tagged body while it stays in this trigger.
 */
using UnityEngine;

public class GravityStage : MonoBehaviour {


	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "Asteroid")
		{
			col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.1f;
		}
	}
}
