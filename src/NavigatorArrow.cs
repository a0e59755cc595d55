using UnityEngine;
using System.Collections;

/// <summary>
/// Shows pulsing direction arrows to uncollected targets, a steady arrow to the ship door and a
/// meteor warning arrow.
/// </summary>
public class NavigatorArrow : MonoBehaviour 
{
	public GameObject home_arrows;
	public GameObject meteor_arrow;
	public RainOfComets comets;
	
	public GameObject[] arrows;
	public float longestAnimationLength; // hardcode to the animation length so player can have optimum view that does not cut off the arrow animation
	
	public float pulseDelay; // time for player to get the pulsing effect

	public float vanishRange = 10f;
	private GameObject home;

	public GameObject[] targets;
	public float level2Length, level3Length;
	
	private bool objFound;

	private bool returnToShip;

	public bool isTutorial;

	IEnumerator Start()
	{
		// Waits a second so the loaded level objects exist before they are searched for.
		yield return new WaitForSeconds(1);

		// find the door
		home = GameObject.FindGameObjectWithTag("ShipDoor");

		// find some object, so we know which level its in
		comets = FindObjectOfType(typeof(RainOfComets)) as RainOfComets;

		// In the tutorial, targets keep their inspector values.
		if (!isTutorial)
			targets = GameObject.FindGameObjectsWithTag("WinItem");

		objFound = true;

		StartCoroutine(Pulse());
	}

	public void ReturnToShip()
	{
		Debug.Log("ReturnToShip()");
		returnToShip = true;
	}

	
	IEnumerator Pulse ()
	{
		while(true)
		{
			if(this.comets == null)
			{
				this.comets = FindObjectOfType(typeof(RainOfComets)) as RainOfComets;
			}

			for (int i = 0; i < targets.Length; i ++)
			{
				// Collected items are destroyed, and a destroyed object compares as false.
				if(targets[i]) // if not collected, get shown by arrow
				{
					Vector2 targetPosition = targets[i].transform.position - this.transform.position;
					Vector2 forward = this.transform.right;
					
					
					float angle = GetSignedAngle(forward, targetPosition);
					
					// Angle is split into eight 45 degree sectors; 350 degrees rounds to 8, which
					// wraps to sector 0, so arrows needs 8 entries in that order.
					int index = Mathf.RoundToInt(angle/45) ; // 0 - 8
					index %= 8;
					
					arrows[index].SetActive(true);

					// arrows[index].animator parameter set to a No.
					if(targetPosition.magnitude < level3Length)
					{
						arrows[index].GetComponentInChildren<Animator>().SetInteger("level", 3);
					}
					else if(targetPosition.magnitude < level2Length)
					{
						arrows[index].GetComponentInChildren<Animator>().SetInteger("level", 2);
					}
					else
					{
						arrows[index].GetComponentInChildren<Animator>().SetInteger("level", 1);
					}


				}
			}
			yield return new WaitForSeconds(longestAnimationLength); // arrow lingers a small while, as to not cut off the animation
			
			// hide all arrows
			for (int i = 0; i < arrows.Length; i ++)
			{
				arrows[i].SetActive(false);
			}
			yield return new WaitForSeconds(pulseDelay);
		}
	}
	
	/// <summary>
	/// Returns 0 to 360 degrees counter-clockwise from from; to must be nonzero or the division
	/// gives NaN.
	/// </summary>
	float GetSignedAngle(Vector3 from, Vector3 to)
	{
		float dot = Vector2.Dot(to, from);
		float dot2 = Vector2.Dot( to,  new Vector2(-from.y, from.x));
		
		// Rounding can push dot slightly past ±1, so it is clamped before Acos.
		dot /= from.magnitude * to.magnitude;
		
		float ang = Mathf.Acos(Mathf.Clamp(dot, -1f, 1f));
		
		float angle = ang * Mathf.Rad2Deg;
		
		if(dot2 < 0)
		{
			angle = (360.0f - angle);
		}
		
		return angle;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(returnToShip)
		{
			home_arrows.SetActive(true);

			// path towards ship door
			Vector2 doorPos = home.transform.position - this.transform.position;
			
			// Nothing is drawn within vanishRange of the door.
			if(doorPos.magnitude < vanishRange) // if close to ship, hide arrow 
			{
				home_arrows.SetActive(false);
				return;
			}
			
			float angleShip = Mathf.Atan2(doorPos.y, doorPos.x) * Mathf.Rad2Deg;

			home_arrows.transform.rotation = Quaternion.AngleAxis(angleShip, Vector3.forward);
		}
	}

	public void ShowMeteorSign()
	{
		Debug.Log("ShowMeteorSign()");

		meteor_arrow.SetActive(true);
		// Negated so the arrow points toward where the meteors come from.
		Vector2 pathDir = -comets.averageDirection;
		float angleImminentPath = Mathf.Atan2(pathDir.y, pathDir.x) * Mathf.Rad2Deg;

		meteor_arrow.transform.rotation = Quaternion.AngleAxis(angleImminentPath, Vector3.forward);
	}
	
	public void HideMeteorSign()
	{
		meteor_arrow.SetActive(false);
	}

	//.Debug code only
	public void OnDrawGizmosSelected()
	{
		Gizmos.DrawCube(this.transform.position + level3Length * Vector3.right, new Vector3(1,1,1));
		Gizmos.DrawLine(this.transform.position, this.transform.position + level3Length * Vector3.right);
		
		Gizmos.DrawCube(this.transform.position + level2Length * Vector3.right, new Vector3(1,1,1));
		Gizmos.DrawLine(this.transform.position, this.transform.position + level2Length * Vector3.right);
	}
}
