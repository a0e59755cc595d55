/*
 * Maps the panels listed in the inspector by GameObject name and keeps one visible at a time.
 * Awake registers them and shows the starting panel. ActivatePanel hides all panels and then shows
 * the named one. Scene loading and pausing pass straight through to Application and Main.Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

	public GameObject startingPanelVisible;
	public List<GameObject> uiPanels_fromEditor = new List<GameObject>();
	public Dictionary<string, GameObject> uiPanels = new Dictionary<string, GameObject>();

	void Awake()
	{
		// The first null, unnamed or duplicate entry ends Awake before any panel is hidden or
		// shown.
		for(int i = 0; i < uiPanels_fromEditor.Count; i++)
		{
			if(uiPanels_fromEditor[i] == null)
			{
				Debug.LogError("no canvas is specified !");
				return;
			}

			string key = uiPanels_fromEditor[i].name;
			if (key.Length == 0)
			{
				Debug.LogError("key.Length == 0");
				return;
			}
			
			if (uiPanels.ContainsKey(key))
			{
				Debug.LogError("duplicates found !");
				return;
			}
			
			uiPanels[key] = uiPanels_fromEditor[i];
		}

		DisableAllPanels();
		if(startingPanelVisible == null)
			return;
		uiPanels[startingPanelVisible.name].SetActive(true);
	}

	public void DisableAllPanels()
	{
		foreach(KeyValuePair<string, GameObject> kv in uiPanels)
		{
			GameObject panel = uiPanels[kv.Key];
			panel.SetActive(false);
		}
	}

	public void ActivatePanel(GameObject panelToActivate)
	{
		DisableAllPanels();
		// The lookup is by name, so the argument must share its name with a registered panel, or
		// the lookup throws.
		uiPanels[panelToActivate.name].SetActive(true);
	}

	public void LaunchScene(string sceneName)
	{
		Application.LoadLevelAsync(sceneName);
	}

	public void SetPauseGame(bool paused)
	{
		Main.Instance.SetPauseGame(paused);
	}
}
