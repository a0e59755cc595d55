/*
 * Sets the attached Text to mobileText on Android and iOS, or to pcText on the listed desktop and
 * editor platforms; other platforms keep the text as authored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextBasedOnPlatform : MonoBehaviour
{
	public string mobileText;
	public string pcText;

	// Use this for initialization
	void Start ()
	{
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
			GetComponent<Text>().text = mobileText;
			break;

			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.WindowsEditor:
			GetComponent<Text>().text = pcText;
			break;
		}
	}
}
