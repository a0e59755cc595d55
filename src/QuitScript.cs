using UnityEngine;

/// <summary>
/// Quits on Escape, which is also the Android back button.
/// </summary>
public class QuitScript : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		#region keyinput

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Does nothing in the editor.
			Application.Quit();
		}

		#endregion
	}
}
