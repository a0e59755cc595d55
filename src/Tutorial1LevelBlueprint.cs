/*
 * Runs the first tutorial level. A compass points at the current entry of an ordered waypoint
 * array, and each time the player enters that waypoint the script moves to the next one. After the
 * last waypoint, the compass targets every object tagged "WinItem". Triggers tagged "Tutorial
 * Trigger" open a dialogue by index and stop the player, and a separate trigger reveals the
 * asteroid group. Update shows the remaining cache count and opens the pause panel on Escape.
 * Start swaps the joystick tutorial boxes when the saved joystick setting is on, and shows objects
 * for mobile or PC by platform.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Tutorial1LevelBlueprint : LevelBlueprint {

	public UIManager uiMgr;
	public GameObject pauseScreenPanel;
	public GameObject[] waypointContainer;
	private int currentWaypointIndex = 0;
	public TutorialDialogueScript tut;
	public GameObject currentWaypointIndicator;
	public GameObject waypointVanishEffect;
	public GameObject tutorialCollectWinItemTrigger;
	public GameObject asteroidGroup;
	public Text cacheTarget;
	public PlayerBlueprint playerBP;

	public GameObject leftJoyTutBox;
	public GameObject rightJoyTutBox;

	public GameObject onlyShowOnMobiles;
	public GameObject onlyShowOnPC;

	public NavigatorArrow playerCompass;
	// Use this for initialization
	void Start () {
		// Cleared as GameLevelBlueprint does, or the ship door never wins after an earlier win.
		PlayerBlueprint.stopTimerChecker = false;
		// The compass gets a one-element array, and waypoint steps overwrite slot 0 in place.
		playerCompass.targets = new GameObject[1];
		playerCompass.targets[0] = waypointContainer[currentWaypointIndex];


		// temp keeps the left box position before it is overwritten, so the two boxes trade
		// places.
		Vector3 temp = leftJoyTutBox.transform.position;
		if(PlayerPrefs.HasKey("joystick") && PlayerPrefs.GetInt("joystick") > 0)
		{
			leftJoyTutBox.transform.position = rightJoyTutBox.transform.position;
			rightJoyTutBox.transform.position = temp;
		}
		// On platforms not listed, both objects keep their scene state.
		switch(Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
			{
				onlyShowOnMobiles.SetActive(true);
				onlyShowOnPC.SetActive(false);
				break;
			}
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
			{
				onlyShowOnMobiles.SetActive(false);
				onlyShowOnPC.SetActive(true);
				break;
			}
		}
	}


	void Update () {
		// Remaining caches are the target minus those collected, for example 10 - 3 = 7.
		int tempCacheTarget = playerBP.cacheTarget - playerBP.currentCacheCollected;
		cacheTarget.text = tempCacheTarget.ToString();

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			uiMgr.ActivatePanel(pauseScreenPanel);
			uiMgr.SetPauseGame(true);
		}
	}

	public override void mOnTriggerEnter2D(CollisionInfoStruct info) {
		base.mOnTriggerEnter2D(info);
		// The waypoint and tutorial-trigger branches exclude each other, but the win-item check
		// below runs after either one.
		if(info.go1.tag == "Tutorial Waypoint")
		{
			OnTriggerEnterTutorialWaypoint(info);
		}
		else if(info.go1.tag == "Tutorial Trigger" && info.go2.tag == "Player")
		{
			//trigger display panel box
			//this is based on tutorial trigger index;
			tut.ShowScreen(info.go1.GetComponent<Index>().index);
			// Destroying the trigger makes each dialogue box fire once. The player is then found
			// by the name "Player".
			Destroy(info.go1);
			GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}

		if(info.go1 == tutorialCollectWinItemTrigger && info.go2.tag == "Player")
		{
			asteroidGroup.SetActive(true);
			Destroy(info.go1);
		}
	}

	void OnTriggerEnterTutorialWaypoint(CollisionInfoStruct info)
	{
		if(info.go2.tag == "Player")
		{
			MasterAudio.PlaySoundAndForget("Violet_UI_Mission_Accomplished_3");
			// With 3 waypoints, the first hit moves to index 1, turns on that waypoint's collider
			// and moves the indicator to it. The third hit makes the index 3, which equals Length,
			// so the compass switches to the win items. Only the next waypoint's collider is
			// enabled here.
			currentWaypointIndex++;
			if(currentWaypointIndex < waypointContainer.Length)
			{
				waypointContainer[currentWaypointIndex].GetComponent<Collider2D>().enabled = true;
				currentWaypointIndicator.transform.position = waypointContainer[currentWaypointIndex].transform.position;
				playerCompass.targets[0] = waypointContainer[currentWaypointIndex];
			}
			else
			{
				playerCompass.targets = GameObject.FindGameObjectsWithTag("WinItem");
				Destroy(currentWaypointIndicator);
			}
			StartCoroutine(OnTutWaypointTriggeredEvent(info.go1));
		}
	}

	IEnumerator OnTutWaypointTriggeredEvent(GameObject go)
	{
		// index-1 is the waypoint just reached. After the last one, for example index 3 of 3, that
		// is 2, the last valid index. The clamp covers index 0.
		waypointVanishEffect.transform.position = waypointContainer[currentWaypointIndex-1 < 0 ? 0 : currentWaypointIndex-1].transform.position;
		waypointVanishEffect.GetComponent<Animator>().Play(0);
		Destroy(go);
		yield return null;
	}
}
