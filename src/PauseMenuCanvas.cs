/*
 * Shows or hides the control page object.
 */
using UnityEngine;

public class PauseMenuCanvas : MonoBehaviour {

	public GameObject controlPage;

	public void LaunchControlPage(bool val){
		
		controlPage.SetActive (val);
	}
}
