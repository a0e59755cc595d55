/*
 * Runs the main menu. Like UIManager, it maps panels by GameObject name and shows one at a time.
 * It also stores music, sound-effect and joystick settings in PlayerPrefs under "musicv", "sfxv"
 * and "joystick" as 1 or 0, and applies them to the MasterAudio mute flags, to the toggles and to
 * paired label objects. Awake builds the panel map and shows the starting panel, and Start
 * switches to the menu playlist. SettingOnEnable loads saved values into the toggles, and the
 * toggle callbacks write them back. Each label array needs at least two entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class MainMenuLevelBlueprint : LevelBlueprint {

	public GameObject controlOverlay;
	public GameObject startingPanelVisible;
	public List<GameObject> uiPanels_fromEditor = new List<GameObject>();
	public Dictionary<string, GameObject> uiPanels = new Dictionary<string, GameObject>();
	public Toggle sfxToggle;
	public Toggle musicToggle;
	public Toggle joystickToggle;


	public GameObject[] sfxLabel;
	public GameObject[] musLabel;

	public GameObject[] joystickLeftLabel;
	public GameObject[] joystickRightLabel;

	void Awake()
	{
		// The first null, unnamed or duplicate-named entry ends Awake. Entries before it stay
		// mapped, but no panel is hidden and the starting panel is not shown.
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
		// startingPanelVisible must share its name with a mapped panel, or the lookup throws.
		uiPanels[startingPanelVisible.name].SetActive(true);
	}

	void Start()
	{
		MasterAudio.ChangePlaylistByName("Main Menu Music", true);
	}

	public void SettingOnEnable()
	{
		InitializeVolumeSettings();

		// With no saved key, the toggle keeps the value set in the scene.
		if(PlayerPrefs.HasKey("joystick"))
		{
			if(PlayerPrefs.GetInt("joystick") > 0)
				joystickToggle.isOn = true;
			else
				joystickToggle.isOn = false;
		}
		// In the left pair, index 1 shows when the joystick setting is on and index 0 when it is
		// off. The right pair is the reverse.
		joystickLeftLabel[0].SetActive(!joystickToggle.isOn);
		joystickLeftLabel[1].SetActive(joystickToggle.isOn);
		joystickRightLabel[0].SetActive(joystickToggle.isOn);
		joystickRightLabel[1].SetActive(!joystickToggle.isOn);
	}

	public void DisableAllPanels()
	{
		foreach(KeyValuePair<string, GameObject> kv in uiPanels)
		{
			GameObject panel = uiPanels[kv.Key];
			panel.SetActive(false);
		}
	}

	/// <summary>
	/// The lookup is by name, so any object named like a registered panel activates that registered
	/// panel.
	/// </summary>
	public void ActivatePanel(GameObject panelToActivate)
	{
		DisableAllPanels();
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

	public void ExitApplication()
	{
		Application.Quit();
	}

	public void InitializeVolumeSettings()
	{
		// A saved value of 0 or less mutes. A missing key leaves MasterAudio's current mute state
		// as it is.
		if(PlayerPrefs.HasKey("musicv"))
		{
			if(PlayerPrefs.GetInt("musicv") <= 0)
			{
				MasterAudio.PlaylistsMuted = true;
			}
			else
			{
				MasterAudio.PlaylistsMuted = false;
			}
		}
		if(PlayerPrefs.HasKey("sfxv"))
		{
			if(PlayerPrefs.GetInt("sfxv") <= 0)
			{
				MasterAudio.MixerMuted = true;
			}
			else
			{
				MasterAudio.MixerMuted = false;
			}
		}
		
		// The toggles are set after loading, so they show the final mute state whether or not a
		// key existed.
		sfxToggle.isOn = !MasterAudio.MixerMuted;
		musicToggle.isOn = !MasterAudio.PlaylistsMuted;
		
		sfxLabel[0].SetActive(sfxToggle.isOn);
		sfxLabel[1].SetActive(!sfxToggle.isOn);
		musLabel[0].SetActive(musicToggle.isOn);
		musLabel[1].SetActive(!musicToggle.isOn);
	}

	public void OnJoystickSwitchToggleChange(bool val)
	{
		PlayerPrefs.SetInt("joystick", val ? 1 : 0);
		joystickLeftLabel[0].SetActive(!val);
		joystickLeftLabel[1].SetActive(val);
		joystickRightLabel[0].SetActive(val);
		joystickRightLabel[1].SetActive(!val);
	}
	
	public void OnMusicSwitchToggleChange(bool val)
	{
		PlayerPrefs.SetInt("musicv", val ? 1 : 0);
		MasterAudio.PlaylistsMuted = !val;
		
		// The labels follow musicToggle.isOn rather than val. In each pair, index 0 means on and
		// index 1 means off.
		musLabel[0].SetActive(musicToggle.isOn);
		musLabel[1].SetActive(!musicToggle.isOn);
	}
	
	public void OnSFXSwitchToggleChange(bool val)
	{
		PlayerPrefs.SetInt("sfxv", val ? 1 : 0);
		MasterAudio.MixerMuted = !val;
		
		sfxLabel[0].SetActive(sfxToggle.isOn);
		sfxLabel[1].SetActive(!sfxToggle.isOn);
	}

	public void activateControlOverLay()
	{
		controlOverlay.SetActive(true);
	}

	public void deactivateControlOverlay()
	{
		Debug.Log("TEST");
		controlOverlay.SetActive(false);
	}
}
