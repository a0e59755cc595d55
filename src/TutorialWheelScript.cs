/*
 * Grows this object's scale from originalScale toward finalScale while the player stays in its
 * trigger for timePlayerHasToStayInTrigger seconds, then destroys the object. Leaving early starts
 * ShrinkBack, which eases the scale back to originalScale over about one second.
 * playerAlrdyInTrigger ignores further entry events until the player exits.
 */
using UnityEngine;
using System.Collections;

public class TutorialWheelScript : MonoBehaviour
{
	private float timePlayerStartToStayInTrigger = 0;
	public float timePlayerHasToStayInTrigger = 5f;
	private bool playerExitedStayInTriggerTutorial = false;
	private bool playerAlrdyInTrigger = false;
	public Vector3 originalScale;
	public Vector3 finalScale;


	void OnTriggerEnter2D(Collider2D other)
	{
		//stay box still in the box
		if(other.tag == "Player" && !playerAlrdyInTrigger)
		{
			timePlayerStartToStayInTrigger = timePlayerHasToStayInTrigger;
			// The second delay is 0, so the object is destroyed as soon as the wait completes.
			StartCoroutine(ScriptedBehaviour(0.5f, 0f, this.gameObject));
			
			playerExitedStayInTriggerTutorial = false;
			playerAlrdyInTrigger = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		// Only the player leaving counts as an exit.
		if(other.tag == "Player")
		{
			playerAlrdyInTrigger = false;
			playerExitedStayInTriggerTutorial = true;
		}
	}

	IEnumerator ScriptedBehaviour(float delay, float delay2, GameObject go)
	{
		while(delay > 0)
		{
			delay -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		Debug.Log("now play start animation clip");
		
		while(timePlayerStartToStayInTrigger > 0)
		{
			timePlayerStartToStayInTrigger -= Time.deltaTime;
			// Progress over the whole wait: with 5 seconds to stay and 2 left, t = (5-2)/5 = 0.6.
			transform.localScale = SmoothInterpolation(originalScale, finalScale, (timePlayerHasToStayInTrigger - timePlayerStartToStayInTrigger) / timePlayerHasToStayInTrigger);

			if(playerExitedStayInTriggerTutorial)
			{
				// Shrinks back from the scale reached so far.
				StartCoroutine(ShrinkBack());
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		// The last step can overshoot below zero, so the field is reset to 0.
		timePlayerStartToStayInTrigger = 0f;

		
		Debug.Log("now play end animation clip");
		
		while(delay2 > 0)
		{
			delay2 -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		Destroy(go);
		yield return null;
	}

	IEnumerator ShrinkBack()
	{
		float t = 0;
		Vector3 reached = transform.localScale;
		// t grows by frame time, so the shrink takes about one second. Mathf.SmoothStep clamps t
		// to the 0 to 1 range, so the last frame lands exactly on originalScale.
		while(t < 1)
		{
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
			transform.localScale = SmoothInterpolation(reached, originalScale, t);
		}
		yield return null;
	}

	Vector3 SmoothInterpolation(Vector3 from, Vector3 to, float t)
	{
		// Eases each axis separately with Mathf.SmoothStep.
		return new Vector3(Mathf.SmoothStep(from.x, to.x, t), Mathf.SmoothStep(from.y, to.y, t), Mathf.SmoothStep(from.z, to.z, t));
	}
}
