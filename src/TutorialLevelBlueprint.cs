/*
 * Runs a stay-in-the-box step. Entering the box trigger starts a coroutine that waits half a
 * second, shows a countdown, sets both animators' "close" to false and turns the gate collider on.
 * Leaving the box hides the countdown and ends the run. Lasting until zero sets "close" to true,
 * turns the gate collider off and, one second later, destroys the box trigger. A second trigger
 * destroys a tutorial line object. These overrides log on their own and do not call base.
 */
using UnityEngine;
using System.Collections;

public class TutorialLevelBlueprint : LevelBlueprint {

	private float timePlayerStartToStayInTrigger = 0;
	public float timePlayerHasToStayInTrigger = 5f;
	[SerializeField]
	private Animator sectorAnimator;
	[SerializeField]
	private Animator gate1Animator;
	public GameObject tutorialStayInBoxTrigger;
	[SerializeField]
	private GameObject gateCollider;
	[SerializeField]
	private TextMesh stayInTriggerTimerTxtBox;
	private bool playerExitedStayInTriggerTutorial = false;
	public GameObject tutorialCollectWinItemTrigger;
	public GameObject tutorialLineSetToDisappear;

	public override void mOnTriggerEnter2D(CollisionInfoStruct info)
	{
		Debug.Log("Received: OnTriggerEnter2D from: " + info.go1.name + "Collider gameobject is: " + info.go2.name);
		//stay box still in the box
		if(info.go1 == tutorialStayInBoxTrigger && info.go2.tag == "Player")
		{
			// The countdown is reset on every entry, so re-entering starts the full wait again; an
			// earlier run still in its first delay is stopped so only one counts down.
			timePlayerStartToStayInTrigger = timePlayerHasToStayInTrigger;
			StopAllCoroutines();
			StartCoroutine(PlayGateClosingAnim(0.5f, 1f, info));

			playerExitedStayInTriggerTutorial = false;

		}
		else if(info.go1 == tutorialCollectWinItemTrigger && info.go2.tag == "Player")
		{
			Debug.Log("working");
			//tutorial line set to disappear;
			Destroy(tutorialLineSetToDisappear);
		}
	}

	public override void mOnTriggerExit2D(CollisionInfoStruct info)
	{
		Debug.Log("Received: OnTriggerExit2D from: " + info.go1.name + "Collider gameobject is: " + info.go2.name);
		//stay box still in the box
		if(info.go1 == tutorialStayInBoxTrigger && info.go2.tag == "Player")
		{
			playerExitedStayInTriggerTutorial = true;
		}
	}

	IEnumerator PlayGateClosingAnim(float delay, float delay2, CollisionInfoStruct info)
	{
		// Both delays count frame time, checked at the end of each frame.
		while(delay > 0)
		{
			delay -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
//code to implement timer
		Debug.Log("now play the gate closing anim and play the sector animation clip");
		stayInTriggerTimerTxtBox.GetComponent<MeshRenderer>().enabled = true;
		gate1Animator.SetBool("close", false);
		sectorAnimator.SetBool("close", false);
		gateCollider.SetActive(true);
		// The countdown field is shared with mOnTriggerEnter2D, which refills it on re-entry. The
		// shown number is rounded, so 4.6 seconds shows as "5".
		while(timePlayerStartToStayInTrigger > 0)
		{
			timePlayerStartToStayInTrigger -= Time.deltaTime;
			stayInTriggerTimerTxtBox.text = Mathf.RoundToInt(timePlayerStartToStayInTrigger).ToString();

			// The exit flag is read only inside this loop. If the player leaves during the first
			// delay, the run ends on its first pass with the gate collider left active.
			if(playerExitedStayInTriggerTutorial)
			{
				stayInTriggerTimerTxtBox.GetComponent<MeshRenderer>().enabled = false;
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		// The last subtraction can overshoot below zero, so the value is pinned to 0.
		timePlayerStartToStayInTrigger = 0f;
		stayInTriggerTimerTxtBox.GetComponent<MeshRenderer>().enabled = false;
		Debug.Log("now play the gate opening and play the sector closing animation clip");
		gate1Animator.SetBool("close", true);
		sectorAnimator.SetBool("close", true);
		gateCollider.SetActive(false);
		
		while(delay2 > 0)
		{
			delay2 -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// Destroying the box trigger means the step cannot run again.
		Destroy(info.go1);
		yield return null;
	}
}
