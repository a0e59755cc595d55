/*
 * Shows the progress of an AsyncOperation, which another script assigns to aop, on an optional
 * slider. Once the operation is done, it enables the panel button and shows a start prompt chosen
 * by platform. On the listed desktop and editor platforms, the first key press clears the
 * animator's "loadingInProgress" flag, destroys this object two seconds later and records the
 * start time on Main.Instance. On mobile, Update only changes the prompt and reacts to no input
 * itself. Until aop is set, Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

	private Animator anim;
	public AsyncOperation aop;
	public Slider loadingBar;
	public Button panelBtn;
	public Text textLabel;
	private bool doneOnce;
	private bool pressedKey;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void Start()
	{
		panelBtn.interactable = false; 
		textLabel.text = "LOADING...";
	}

	void Update () {
		// doneOnce limits the completion step to a single frame. The else branch below mirrors
		// progress only while loading.
		if(aop != null && aop.isDone && !doneOnce)
		{
			doneOnce = true;
			if(loadingBar != null)
				loadingBar.value = 1f;
			
			panelBtn.interactable = true;

			switch(Application.platform)
			{
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.Android:
				{
					textLabel.text = "TAP TO START";
					break;
				}
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
				{
					textLabel.text = "PRESS ANY KEY TO START";
					break;
				}
			}
		}
		else if(aop != null && !aop.isDone && loadingBar != null)
		{
			loadingBar.value = aop.progress;
		}

		// pressedKey stops a second key from calling DestroyLoadingScreen and PressedToStart
		// again.
		if(aop != null && aop.isDone && !pressedKey)
		{
			switch(Application.platform)
			{
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
				{
					if(Input.anyKeyDown)
					{
						pressedKey = true;
						DestroyLoadingScreen();
						PressedToStart();
					}
				break;
				}
			}
		}
	}

	public void DestroyLoadingScreen()
	{
		if(anim)
		{
			anim.SetBool ("loadingInProgress", false);
		}
		Debug.Log("invokeing DelayDestroy in 2 sec");
		// Invoke finds the method by its name string, so renaming DelayDestroy would silently stop
		// the destroy.
		Invoke("DelayDestroy", 2f);
	}

	void DelayDestroy()
	{
		Debug.Log("DelayDestroy");
		Destroy(this.gameObject);
	}

	public void PressedToStart()
	{
		Main.Instance.timeOfGameStart = Time.timeSinceLevelLoad;
	}
}
