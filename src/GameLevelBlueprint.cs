/*
 * Runs the in-level HUD and the win and lose screens. Start resets the timer flag, the start time
 * and the audio, and Update writes the running timer and the remaining cache count each frame,
 * plus the level and best times while the win canvas is active. mOnEnable receives the canvas
 * being enabled: on a win it paints the three badges from the stored unlock state, unlocks what
 * this run earned, and two seconds later AnimateNewAch plays only the newly earned ones. The
 * button handlers play the greenBox animation and, 0.3 seconds later, swap the time boxes for a
 * badge detail or back. IselectedAch remembers which badge is open, so a second click on the same
 * badge closes it. PressedToStart records the start time that the HUD timer subtracts.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class GameLevelBlueprint : LevelBlueprint
{
	public Text gameHUDTimer;
	public Text cacheTarget;
	public UIManager uiMgr;
	public GameObject pauseScreenPanel;

	/// <summary>
	/// These five texts are hidden together while a badge detail is open, and they come back
	/// together when it closes.
	/// </summary>
	public Text myTimeText, divisorText, bestTimeText, myTimeLabel, bestTimeLabel;

	public GameObject onWinCanvas, onLoseCanvas;

	public AchievementDictionary ad;

	public Sprite clearSprite, lockSprite;

	/// <summary>
	/// Each _child image gets the same color as its parent, and its sprite is what the detail view
	/// copies into selectedAch.
	/// </summary>
	public Image fuelAch, fuelAch_child, healthAch, healthAch_child, mapAch, mapAch_child;

	public Image selectedAch;

	public Image greenBox;

	public GameObject[] selectedAchInfoTexts;

	/// <summary>
	/// -1 means no detail is open; 0, 1 and 2 are fuel, health and map, the same values as
	/// achievementType and the indexes into selectedAchInfoTexts.
	/// </summary>
	private int IselectedAch = -1;

	/// <summary>
	/// Raised in mOnEnable only for an achievement unlocked for the first time by this run, and
	/// read by AnimateNewAch.
	/// </summary>
	private bool animateFuelAch, animateLifeAch, animateMapAch;

	public PlayerBlueprint playerBP;
	

	void Start()
	{
		// Clearing this lets Update write the HUD timer again.
		PlayerBlueprint.stopTimerChecker = false;
		MasterAudio.FadeBusToVolume ("Game sfx", 1f, 0.1f);
		// Zeroed so that the HUD counts from level load until PressedToStart stores the real
		// start.
		Main.Instance.timeOfGameStart = 0f;
		MasterAudio.ChangePlaylistByName("Game Music", true);
	}

	public override void mOnEnable(GameObject goCaller)
	{
		base.mOnEnable(goCaller); 

		// LEVEL FINISHED
		if (goCaller == onWinCanvas)
		{
			Debug.Log("onWinCanvas onEnable()");
			greenBox.GetComponent<Animator>().StopPlayback();

			MasterAudio.FadeBusToVolume ("Game sfx", 0f, 1f);

			// show achievements
			selectedAch.enabled = false;

			// The level name plus a suffix ("aFuel", "aLife", "aMap") forms each per-level
			// achievement key.
			string LevelName = PlayerPrefs.GetString("LevelName");

			// disable animators so we can animate them if we earned them
			fuelAch.GetComponent<Animator>().enabled = false;
			healthAch.GetComponent<Animator>().enabled = false;
			mapAch.GetComponent<Animator>().enabled = false;

			// The badges are painted before this run's unlocks are saved, so a badge earned just
			// now is first drawn locked.
			if (Main.Instance.GetAchievementUnlock(LevelName + "aFuel"))
			{
				fuelAch.color = ad.clearColor;
				fuelAch_child.color = ad.clearColor;
				fuelAch.sprite = clearSprite;
			}
			else
			{
				fuelAch.color = ad.lockColor;
				fuelAch_child.color = ad.lockColor;
				fuelAch.sprite = lockSprite;
			}
			if (Main.Instance.GetAchievementUnlock(LevelName + "aLife"))
			{
				healthAch.color = ad.clearColor;
				healthAch_child.color = ad.clearColor;
				healthAch.sprite = clearSprite;
			}
			else
			{
				healthAch.color = ad.lockColor;
				healthAch_child.color = ad.lockColor;
				healthAch.sprite = lockSprite;
			}
			if (Main.Instance.GetAchievementUnlock(LevelName + "aMap"))
			{
				mapAch.color = ad.clearColor;
				mapAch_child.color = ad.clearColor;
				mapAch.sprite = clearSprite;
			}
			else
			{
				mapAch.color = ad.lockColor;
				mapAch_child.color = ad.lockColor;
				mapAch.sprite = lockSprite;
			}

			// if no collection of items or items related to levelname, we check achievements

			if(AchievementTracker.doesNotCollectFuelInLevel)
			{
				if (!Main.Instance.GetAchievementUnlock(LevelName + "aFuel"))
				{
					animateFuelAch = true;
				}

				Main.Instance.SetAchievementUnlock(LevelName + "aFuel");
			}
			if(AchievementTracker.doesNotLoseLife)
			{
				if (!Main.Instance.GetAchievementUnlock(LevelName + "aLife"))
				{
					animateLifeAch = true;
				}

				Main.Instance.SetAchievementUnlock(LevelName + "aLife");
			}
			if(AchievementTracker.doesNotUseMap)
			{
				if (!Main.Instance.GetAchievementUnlock(LevelName + "aMap"))
				{
					animateMapAch = true;
				}

				Main.Instance.SetAchievementUnlock(LevelName + "aMap");
			}

			// Invoke finds the method by its name string, so renaming AnimateNewAch breaks this
			// call without a compile error.
			Invoke ("AnimateNewAch", 2f);

			// Make rigidBody kinematic
			playerBP.GetComponent<Rigidbody2D>().isKinematic = true;

		}
		// GAME OVER
		else if (goCaller == onLoseCanvas)
		{
			Debug.Log("onLoseCanvas onEnable()");

			MasterAudio.PlaySoundAndForget("dead", 1f);
			MasterAudio.FadeBusToVolume ("Game sfx", 0f, 1f);

		}
	}

	void AnimateNewAch()
	{
		Debug.Log("animate");

		string LevelName = PlayerPrefs.GetString("LevelName");

		// Only the parent image's color is set to clearColor here; its sprite and the child's
		// color are left as mOnEnable set them.
		if(animateFuelAch)
		{
			Debug.Log("animateFuelAch : " + animateFuelAch);
			fuelAch.GetComponent<Animator>().enabled = true;
			fuelAch.GetComponent<Animator>().SetBool("start", true);
			fuelAch.GetComponent<Animator>().Play(0);
			fuelAch.color = ad.clearColor;
		}
		if(animateLifeAch)
		{
			Debug.Log("animateLifeAch : " + animateLifeAch);
			healthAch.GetComponent<Animator>().enabled = true;
			healthAch.GetComponent<Animator>().SetBool("start", true);
			healthAch.GetComponent<Animator>().Play(0);
			healthAch.color = ad.clearColor;
		}
		if(animateMapAch)
		{
			Debug.Log("animateMapAch : " + animateMapAch);
			mapAch.GetComponent<Animator>().enabled = true;
			mapAch.GetComponent<Animator>().SetBool("start", true);
			mapAch.GetComponent<Animator>().Play(0);
			mapAch.color = ad.clearColor;
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			uiMgr.ActivatePanel(pauseScreenPanel);
			uiMgr.SetPauseGame(true);
		}

		if(onWinCanvas.activeInHierarchy )
		{
			// this is where we animate the achievement counters
			string thisLevel = 	PlayerPrefs.GetString("LevelName") + "t";

			float levelTime = AchievementTracker.time;
			// Example: 75.456 s gives floor(75.456/60)=1, floor(75.456)%60=15 and
			// floor(7545.6%100)=45, shown as "01:15.45".
			myTimeText.text = string.Format("{0:#00}:{1:00}.{2:00}",
			                                Mathf.Floor(levelTime/60), // minutes
			                                ((Mathf.Floor(levelTime))%60), // whole seconds
			                                Mathf.Floor((levelTime*100)%100)); // centiseconds

			float bestLevelTime = PlayerPrefs.GetFloat(thisLevel);
			bestTimeText.text = string.Format("{0:#00}:{1:00}.{2:00}",
			                                Mathf.Floor(bestLevelTime/60), // minutes
			                                  ((Mathf.Floor(bestLevelTime))%60), // whole seconds
			                                Mathf.Floor((bestLevelTime*100)%100)); // centiseconds
		}

		// The value is computed every frame but written only while stopTimerChecker is false, so
		// the HUD freezes at its last shown value once stopped.
		float gameTimer = Time.timeSinceLevelLoad - Main.Instance.timeOfGameStart;
		if(!PlayerBlueprint.stopTimerChecker)
		{
			gameHUDTimer.text = string.Format("{0:#00}:{1:00}.{2:00}",
			                              Mathf.Floor(gameTimer/60), // minutes
			                              ((Mathf.Floor(gameTimer))%60), // whole seconds
			                              Mathf.Floor((gameTimer*100)%100)); // centiseconds
		}

		// Shows how many cache items are still needed: the target minus the number collected.
		int target = playerBP.cacheTarget - playerBP.currentCacheCollected;
		cacheTarget.text = target.ToString();
	}



	/// <summary>
	/// achievementType 0 is fuel, 1 is health and 2 is map; it is passed straight through to the
	/// detail coroutine.
	/// </summary>
	public void OnClickAchButtonEvent(int achievementType)
	{
		// play anim
		greenBox.GetComponent<Animator>().Play(0);

		// The 0.3 s delay lets the greenBox animation play before the content changes.
		StartCoroutine(DelayedToggleAchievementDetail(achievementType, 0.3f));
	}

	public void OnClickOutsideButtonEvent()
	{
		if(!myTimeText.enabled) // if time box is disabled due to achievement being shown in the button presses below
		{
			// play anim
			greenBox.GetComponent<Animator>().Play(0);
			
			StartCoroutine(DelayedShowTimes(0.3f));
		}
	}
	
	
	IEnumerator DelayedToggleAchievementDetail(int achievementType, float delay)
	{
		yield return new WaitForSeconds(delay);

		// show achievement details if buttons

		for (int i = 0; i < 3; i ++)
		{
			selectedAchInfoTexts[i].SetActive(false);
		}

		string levelName = PlayerPrefs.GetString("LevelName");

		// Any value other than 0 to 2 leaves selectedAch unchanged but still reaches the toggle
		// below.
		switch (achievementType)
		{
		case 0:
			{
				selectedAch.sprite = fuelAch_child.sprite;
				selectedAch.color = fuelAch_child.color;
				selectedAchInfoTexts[achievementType].SetActive(true);
			}
			break;
		case 1:
			{
				selectedAch.sprite = healthAch_child.sprite;
				selectedAch.color = healthAch_child.color;
				selectedAchInfoTexts[achievementType].SetActive(true);
			}
			break;
		case 2:
			{
				selectedAch.sprite = mapAch_child.sprite;
				selectedAch.color = mapAch_child.color;
				selectedAchInfoTexts[achievementType].SetActive(true);
			}
			break;
		}

		// toggle myTime boxes disable or enable via bool

		if (IselectedAch == achievementType) 
		{
			myTimeText.enabled = true;
			divisorText.enabled = true;
			bestTimeText.enabled = true;
			
			selectedAch.enabled = false;
			
			myTimeLabel.enabled = true;
			bestTimeLabel.enabled = true;

			switch (achievementType)
			{
			case 0:
				{
					selectedAchInfoTexts[achievementType].SetActive(false);
				}
				break;
			case 1:
				{
					selectedAchInfoTexts[achievementType].SetActive(false);
				}
				break;
			case 2:
				{
					selectedAchInfoTexts[achievementType].SetActive(false);
				}
				break;
			}

			IselectedAch = -1;
		}
		else
		{	
			myTimeText.enabled = false;
			divisorText.enabled = false;
			bestTimeText.enabled = false;
			
			selectedAch.enabled = true;
			
			myTimeLabel.enabled = false;
			bestTimeLabel.enabled = false;

			IselectedAch = achievementType;
		}

	}

	/// <summary>
	/// Always returns to the time display, clears the detail texts and marks no badge selected.
	/// </summary>
	IEnumerator DelayedShowTimes(float delay)
	{
		yield return new WaitForSeconds (delay);

		for (int i = 0; i < 3; i ++)
		{
			selectedAchInfoTexts[i].SetActive(false);
		}

		myTimeText.enabled = true;
		divisorText.enabled = true;
		bestTimeText.enabled = true;
		
		selectedAch.enabled = false;
		
		myTimeLabel.enabled = true;
		bestTimeLabel.enabled = true;

		IselectedAch = -1;
	}

	// subscribed to game start timer end to reset time of game start
	public void PressedToStart(float countdown)
	{
		// Level time, as the HUD timer subtracts it from Time.timeSinceLevelLoad.
		Main.Instance.timeOfGameStart = Time.timeSinceLevelLoad;
	}
}
