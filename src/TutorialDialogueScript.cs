/*
 * Shows tutorial dialogues made of pages, where dialogues[i].nestedList holds the page objects of
 * dialogue i. ShowScreen hides everything, disables the joysticks and opens page 0. While a
 * dialogue shows, player control is off and left clicks turn pages. Past the last page,
 * ClearScreen hides all pages and sets the joystick flag back on.
 */
using UnityEngine;
using System.Collections.Generic;
using FullInspector;
using DarkTonic.MasterAudio;

public class TutorialDialogueScript : BaseBehavior
{
	public List<ListWrapper> dialogues = new List<ListWrapper>();
	public float delayBeforeCanCloseDialogue = 2f;
	private int currentIndex;
	private int currentNestedIndex;
	private float timer;
	private bool tutorialDialogueIsShowing = false;
	public JoystickRepositioner joysticks;
	
	private PlayerBlueprint player;

	void Start()
	{
		player = GameObject.Find("Player").GetComponent<PlayerBlueprint>();
		ClearScreen();
	}

	void Update()
	{
		// The timer always counts down. A click counts only once it is below zero, and then resets
		// it, so pages turn at most once every delayBeforeCanCloseDialogue seconds, for example 2.
		timer -= Time.deltaTime;
		if(tutorialDialogueIsShowing)
			player.PlayerControl = false;
		else
			player.PlayerControl = true;

		// Clicks turn pages only while a dialogue is showing.
		if(tutorialDialogueIsShowing && Input.GetMouseButtonDown(0) && timer < 0f)
		{
			timer = delayBeforeCanCloseDialogue;
			// For a dialogue of 3 pages, the first two clicks show pages 1 and 2 and hide the
			// earlier pages, and the third click clears the screen.
			if(++currentNestedIndex < dialogues[currentIndex].nestedList.Count)
			{
				for(int i = 0; i < currentNestedIndex; i++)
				{
					dialogues[currentIndex].nestedList[i].SetActive(false);
				}
				dialogues[currentIndex].nestedList[currentNestedIndex].SetActive(true);
			}
			else
			{
				ClearScreen();
			}
		}
	}

	public void ShowScreen(int i)
	{
		ClearScreen();
		Main.Instance.joystickEnabled = false;
		joysticks.DisableJoystick();
		currentIndex = i;
		currentNestedIndex = 0;
		dialogues[i].nestedList[0].SetActive(true);
		timer = delayBeforeCanCloseDialogue;

		tutorialDialogueIsShowing = true;
	}

	void ClearScreen()
	{
		Main.Instance.joystickEnabled = true;

		for(int i = 0; i < dialogues.Count; i++)
		{
			List<GameObject> list = dialogues[i].nestedList;
			for(int j = 0; j < list.Count; j++)
			{
				list[j].SetActive(false);
			}
		}

		tutorialDialogueIsShowing = false;
	}
}
