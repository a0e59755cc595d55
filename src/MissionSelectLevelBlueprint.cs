/*
 * Drives the mission select map. Awake indexes the serialized node and brief lists by object name
 * and sets default audio and joystick prefs, and Start reads the unlock count from Main to show
 * only unlocked nodes. FocusTarget is the central step: it records the selected node, refreshes
 * title, brief, targets, achievements and best time, and starts a coroutine that slides the map so
 * the node sits on the center marker. ScrollMission steps through nodes by list index, and
 * LaunchMission shows a loading screen before loading the mission scene. The settings toggle
 * handlers write their prefs and apply them straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class MissionSelectLevelBlueprint : LevelBlueprint {

    public float timeLength;

    public RectTransform center;

    public RectTransform mapRectTrans;

    public RectTransform decoyRectTrans;


    public Animator missionSelectSideMenuAnimator;

    public Text missionTitleText;

    public Text missionBriefTitleText;

    public LevelInfoDictionary levelInfo;

    /// <summary>
    /// Set by FocusTarget, and read by LaunchMission, RefreshBestTimeText and
    /// CheckForAchievementStatus to decide which mission's data to use.
    /// </summary>
    private GameObject currentSelectedMissionNode;

    public Image fuelAch, healthAch, mapAch;

    public Image bestTimeImage;

    public AchievementDictionary ad;

    public Text bestTimeText;

    public Text cacheTargetText;

    public GameObject[] loadingScreen;

    /// <summary>
    /// The loading screen spawned by LaunchMission, which LoadNextScene reads later.
    /// </summary>
    GameObject ls;

    /// <summary>
    /// Highest unlocked mission index. It doubles as an index into missionNodeArray_, so it must
    /// stay below that list's count.
    /// </summary>
    int levelUnlocks;

    public float radius;

    public Toggle sfxToggle, musicToggle, joystickToggle, windowedToggle;

    public GameObject[] sfxLabel, musLabel, joystickLeftLabel, joystickRightLabel, onlyShowOnMobile, onlyShowOnConsole;

    [SerializeField]
    private List<GameObject> missionNodeArray_ = new List<GameObject>();

    /// <summary>
    /// Built in Awake from missionNodeArray_ and keyed by GameObject name. The list order gives
    /// mission indices, and this dictionary gives lookup by name.
    /// </summary>
    public Dictionary<string, GameObject> missionNodeArray = new Dictionary<string, GameObject>();

    [SerializeField]
    private List<GameObject> missionTitleArray_ = new List<GameObject>();

    [SerializeField]
    private List<Text> missionBriefArray_ = new List<Text>();

    /// <summary>
    /// Keyed by Text object name, which must match the mission node name, because
    /// RefreshMissionInfo and FocusTarget look briefs up by node name.
    /// </summary>
    public Dictionary<string, Text> missionBriefArray = new Dictionary<string, Text>();

    public List<GameObject> targetArray = new List<GameObject>();

    /// <summary>
    /// Position of the selected node in missionNodeArray_. FocusTarget sets it with IndexOf, which
    /// gives -1 for a node that is not in the list.
    /// </summary>
    int missionIndex;

    /// <summary>
    /// Static so the value chosen in LaunchMission is still there when LoadNextScene runs two
    /// seconds later.
    /// </summary>
    static string sceneToLoad;

    public Button leftScroll, rightScroll;

    void Awake()
    {
        // Dictionary.Add throws on a repeated name, so every node and brief object needs a
        // distinct name.
        for (int i = 0; i < missionNodeArray_.Count; i++)
        {
            missionNodeArray.Add(missionNodeArray_[i].name, missionNodeArray_[i]);
        }
        for (int i = 0; i < missionBriefArray_.Count; i++)
        {
            missionBriefArray.Add(missionBriefArray_[i].name, missionBriefArray_[i]);
        }
        DisableAllMissionBriefText();

        // Music and sound effects default to on (1) and the joystick to off (0), but only when no
        // value is stored yet, so the player's choices survive.
        if (!PlayerPrefs.HasKey("musicv"))
        {

            PlayerPrefs.SetInt("musicv", 1);
        }

        if (!PlayerPrefs.HasKey("sfxv"))
        {
            PlayerPrefs.SetInt("sfxv", 1);
        }

        if (!PlayerPrefs.HasKey("joystick"))
        {

            PlayerPrefs.SetInt("joystick", 0);

        }

        // The windowed pref is always overwritten from the current screen mode, whatever was
        // stored before.
        PlayerPrefs.SetInt("windowed", (Screen.fullScreen) ? 0 : 1);
    }


    /// <summary>
    /// Syncs every settings toggle and label with the stored prefs and the platform. It is public
    /// and takes no part in Awake or Start here.
    /// </summary>
    public void SettingOnEnable()
    {
        InitializeVolumeSettings();

        if (PlayerPrefs.HasKey("joystick"))
        {
            if (PlayerPrefs.GetInt("joystick") > 0)
            {
                joystickToggle.isOn = true;
            }
            else
            {
                joystickToggle.isOn = false;
            }
        }

        // Each label pair has index 0 and index 1 as opposite states, so exactly one of each pair
        // is shown.
        joystickLeftLabel[0].SetActive(!joystickToggle.isOn);
        joystickLeftLabel[1].SetActive(joystickToggle.isOn);
        joystickRightLabel[0].SetActive(joystickToggle.isOn);
        joystickRightLabel[1].SetActive(!joystickToggle.isOn);

        // All platform-specific objects are hidden first, so on any platform not listed below both
        // groups stay hidden.
        for (int i = 0; i < onlyShowOnMobile.Length; i++)
        {
            onlyShowOnMobile[i].SetActive(false);
        }

        for (int i = 0; i < onlyShowOnConsole.Length; i++)
        {
            onlyShowOnConsole[i].SetActive(false);
        }

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                for (int i = 0; i < onlyShowOnMobile.Length; i++)
                {
                    onlyShowOnMobile[i].SetActive(true);
                }
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                for (int i = 0; i < onlyShowOnConsole.Length; i++)
                {
                    onlyShowOnConsole[i].SetActive(true);
                }
                // Only desktop and editor platforms reflect the windowed setting. Mobile never
                // touches that toggle.
                windowedToggle.isOn = PlayerPrefs.GetInt("windowed")==1;
                break;
            default:
                break;
        }
    }


    void Start()
    {
        // A first run starts with level 1 unlocked. The unlock count is then read again on both
        // paths so it matches what is stored.
        if (!PlayerPrefs.HasKey("LevelUnlocks"))
        {
            Main.Instance.SetLevelUnlocks(1);
            Debug.Log("in false");

        }
        else
        {
            levelUnlocks = Main.Instance.GetLevelUnlocks();

        }

        levelUnlocks = Main.Instance.GetLevelUnlocks();

        if (Main.Instance.previousPlayedMissionInTheSameSession != -1)
        {
            // Moving the map by the gap between the center marker and the node puts that node on
            // the center. For example, with center at (0,0) and the node at (300,100), the map
            // shifts by (-300,-100).
            Vector3 targetOffset = center.position - missionNodeArray_[Main.Instance.previousPlayedMissionInTheSameSession].transform.position;

            mapRectTrans.position += targetOffset;
            decoyRectTrans.position = mapRectTrans.position;

            // Both branches focus the highest unlocked node. Only the starting map position
            // differs, which then gets animated toward that node.
            FocusTarget(missionNodeArray_[levelUnlocks]);
        }
        else
        {


            Vector3 targetOffset = center.position - missionNodeArray_[levelUnlocks].transform.position;

            mapRectTrans.position += targetOffset;
            decoyRectTrans.position = mapRectTrans.position;

            FocusTarget(missionNodeArray_[levelUnlocks]);
        }

        // Nodes 1 through levelUnlocks are shown and the rest hidden. Index 0, the tutorial node,
        // is left in its scene state by both loops.
        for (int i = 1; i <= levelUnlocks; i++)
        {
            missionNodeArray_[i].SetActive(true);
            missionTitleArray_[i].SetActive(true);
        }
        for (int i = levelUnlocks + 1; i < missionNodeArray_.Count; i++)
        {
            missionNodeArray_[i].SetActive(false);
            missionTitleArray_[i].SetActive(false);
        }

        missionSelectSideMenuAnimator.Play(0);
        DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Main Menu Music", true);
    }


    public void InitializeVolumeSettings()
    {

        // Stored values of 0 or less mute the channel. Without a stored key, the audio library
        // keeps its current mute state.
        if (PlayerPrefs.HasKey("musicv"))
        {
            if (PlayerPrefs.GetInt("musicv") <= 0)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = true;
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = false;
            }
        }

        if (PlayerPrefs.HasKey("sfxv"))
        {
            if (PlayerPrefs.GetInt("sfxv") <= 0)
            {
                DarkTonic.MasterAudio.MasterAudio.MixerMuted = true;
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.MixerMuted = false;
            }
        }

        // The toggles show the mute state that actually resulted, not the raw prefs.
        sfxToggle.isOn = DarkTonic.MasterAudio.MasterAudio.MixerMuted == false;
        musicToggle.isOn = DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted == false;

        sfxLabel[0].SetActive(sfxToggle.isOn);
        sfxLabel[1].SetActive(!sfxToggle.isOn);

        musLabel[0].SetActive(musicToggle.isOn);
        musLabel[1].SetActive(!musicToggle.isOn);

    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevelAsync("main menu");


        }

    }




    public void FocusTarget(GameObject go)
    {

        // Must run before anything that reads currentSelectedMissionNode, because the later
        // refresh methods use it.
        missionIndex = missionNodeArray_.IndexOf(go);
        currentSelectedMissionNode = go;
        Vector3 newPos = go.transform.position;
        Vector3 offset = center.position - newPos;

        RefreshMissionInfo(go);


        // Playing state 0 restarts each panel animation from the beginning on every selection.
        missionTitleText.GetComponent<Animator>().Play(0);
        missionBriefTitleText.GetComponent<Animator>().Play(0);
        missionBriefArray[go.name].GetComponent<Animator>().Play(0);
        bestTimeText.GetComponent<Animator>().Play(0);

        fuelAch.GetComponent<Animator>().Play(0);
        healthAch.GetComponent<Animator>().Play(0);
        mapAch.GetComponent<Animator>().Play(0);

        cacheTargetText.GetComponent<Animator>().Play(0);

        // The target is measured from where the map is now. A new selection made mid-slide starts
        // another coroutine from the partly moved position.
        StartCoroutine(InterpolateToNewPosition(mapRectTrans.position, (mapRectTrans.position + offset), timeLength));


        // Only the selected node gets onClick. Every other node gets onReset, so just one node is
        // highlighted.
        foreach (var item in missionNodeArray)
        {
            if (item.Value == go)
            {
                item.Value.GetComponent<Animator>().SetBool("onClick", true);
                item.Value.GetComponent<Animator>().SetBool("onReset", false);
            }
            else
            {
                item.Value.GetComponent<Animator>().SetBool("onClick", false);

                item.Value.GetComponent<Animator>().SetBool("onReset", true);
            }

        }
        CheckForAchievementStatus();
        RefreshBestTimeText();
    }

    public void LaunchMission(Button go)
    {
        // The tutorial node loads its own scene. Every other mission loads the shared "game" scene
        // and finds its level through the LevelName pref.
        if (currentSelectedMissionNode.name == "mission 0")
        {


            PlayerPrefs.SetString("LevelName", currentSelectedMissionNode.name);


            Debug.Log("loading screen spawned");
            // Random.Range with int bounds excludes the upper bound, so this picks
            // loadingScreen[0] or loadingScreen[1].
            ls = GameObject.Instantiate(loadingScreen[UnityEngine.Random.Range(0, 2)]);
            ls.GetComponent<Animator>().SetBool("loadingInProgress", true);
            // Kept across the scene load so the loading screen stays visible while the next scene
            // loads.
            GameObject.DontDestroyOnLoad(ls);
            sceneToLoad = "Tutorial yb 2";
            // Invoke finds the method by name, so renaming LoadNextScene silently stops the load.
            Invoke("LoadNextScene", 2f);


            // Disabling the Button component stops further clicks from starting a second load.
            go.enabled = false;

            return;
        }

        if (currentSelectedMissionNode == null)
        {

            Debug.LogError("No selection");

        }
        else
        {
            PlayerPrefs.SetString("LevelName", currentSelectedMissionNode.name);

            Debug.Log("loading screen spawned");
            ls = GameObject.Instantiate(loadingScreen[UnityEngine.Random.Range(0, 2)]);
            ls.GetComponent<Animator>().SetBool("loadingInProgress", true);
            GameObject.DontDestroyOnLoad(ls);
            sceneToLoad = "game";
            Invoke("LoadNextScene", 2f);

            go.enabled = false;
        }
    }

    /// <summary>
    /// Relies on LaunchMission having set ls and sceneToLoad. It starts the async load and gives
    /// the operation to the loading screen's aop field.
    /// </summary>
    private void LoadNextScene()
    {

        LoadingScreen loadingScreenCode = ls.GetComponent<LoadingScreen>();
        loadingScreenCode.aop = Application.LoadLevelAsync(sceneToLoad);
    }

    public void LaunchScene(string sceneName)
    {

        Application.LoadLevelAsync(sceneName);

    }



    /// <summary>
    /// Every data lookup uses the node's name, so a node missing from levelInfo or
    /// missionBriefArray throws KeyNotFoundException.
    /// </summary>
    private void RefreshMissionInfo(GameObject go)
    {

        string name = go.name;


        missionTitleText.text = levelInfo.dictionary[name].title;

        missionBriefTitleText.text = levelInfo.dictionary[name].titleBrief;

        DisableAllMissionBriefText();
        missionBriefArray[name].enabled = true;

        int objectiveCount = levelInfo.dictionary[name].cacheTarget;
        cacheTargetText.text = objectiveCount.ToString();

        // Shows the first cacheTarget markers and hides the rest up to three, so cacheTarget must
        // be between 0 and 3 and targetArray must hold at least three entries.
        for (int i = 0; i < objectiveCount; i++)
        {

            targetArray[i].SetActive(true);

        }

        for (int i = objectiveCount; i < 3; i++)
        {

            targetArray[i].SetActive(false);

        }

        for (int i = 0; i < objectiveCount; i++)
        {

            targetArray[i].GetComponentInChildren<Animator>().Play(0);

        }
    }

    void RefreshBestTimeText()
    {

        // Best times are stored under the mission name plus "t", in seconds.
        string missionName = currentSelectedMissionNode.name + "t";
        if (PlayerPrefs.HasKey(missionName))
        {
            float bestTime = PlayerPrefs.GetFloat(missionName);
            // The time is shown as minutes, seconds and hundredths. For example, 125.5 gives
            // floor(2.09)=2, 125 % 60 = 5 and 12550 % 100 = 50, which displays as "02:05.50".
            bestTimeText.text = string.Format("{0:#00}:{1:00}.{2:00}", Mathf.Floor(bestTime / 60f), (Mathf.Floor(bestTime)) % 60f, Mathf.Floor((bestTime * 100) % 100));
        }
        else
        {
            bestTimeText.text = "N/A";
        }

        return;
    }
    void DisableAllMissionBriefText()
    {

        // Turns off every brief, so RefreshMissionInfo can then enable just the selected one.
        foreach (KeyValuePair<string, Text> item in missionBriefArray)
        {

            missionBriefArray[item.Key].enabled = false;

        }


    }



    /// <summary>
    /// Counts t down by frame time and turns the elapsed share into a 0–1 progress value for
    /// SmoothStep, which eases the move in and out.
    /// </summary>
    IEnumerator InterpolateToNewPosition(Vector3 oldPos, Vector3 newPos, float t)
    {


        float maxT = t;
        while (t > 0f)
        {
            t -= Time.deltaTime;
            // For example, with maxT 0.5 and 0.1 s gone, progress is 0.2. On the last frame
            // progress can pass 1, but SmoothStep clamps it, so the map ends exactly on newPos.
            float normalizedTime = (maxT - t) / maxT;

            mapRectTrans.position = SmoothInterpolation(oldPos, newPos, normalizedTime);
            // The decoy copies the map each frame so both stay lined up. A duration of 0 or less
            // skips the loop and leaves both where they are.
            decoyRectTrans.position = mapRectTrans.position;

            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }




    void CheckForAchievementStatus()
    {

        string missionName = currentSelectedMissionNode.name;

        // The tutorial has no achievements or best time, so those widgets are hidden for it.
        if (missionName == "mission 0")
        {

            Debug.Log("in");
            fuelAch.enabled = false;
            healthAch.enabled = false;
            mapAch.enabled = false;
            bestTimeText.enabled = false;
            bestTimeImage.enabled = false;

        }
        else
        {
            fuelAch.enabled = true;
            healthAch.enabled = true;
            mapAch.enabled = true;
            bestTimeText.enabled = true;
            bestTimeImage.enabled = true;

            // Icons come from fixed achievement names, while the unlock state comes from
            // per-mission keys: the mission name plus "aFuel", "aLife" or "aMap".
            fuelAch.sprite = ad.achievementDictionary["no fuel"].icon_small;
            healthAch.sprite = ad.achievementDictionary["no lose life"].icon_small;
            mapAch.sprite = ad.achievementDictionary["no map"].icon_small;

            if (Main.Instance.GetAchievementUnlock(missionName + "aFuel"))
            {

                fuelAch.color = ad.clearColor;

            }
            else
            {
                fuelAch.color = ad.lockColor;
            }
            if (Main.Instance.GetAchievementUnlock(missionName + "aLife"))
            {

                healthAch.color = ad.clearColor;

            }
            else
            {
                healthAch.color = ad.lockColor;
            }
            if (Main.Instance.GetAchievementUnlock(missionName + "aMap"))
            {

                mapAch.color = ad.clearColor;

            }
            else
            {
                mapAch.color = ad.lockColor;
            }

        }

        return;

    }

    public void OnMusicSwitchToggleChange(bool val)
    {
        PlayerPrefs.SetInt("musicv", val ? 1 : 0);
        // Each handler stores the choice as 1 or 0 and applies it at once, so
        // InitializeVolumeSettings reproduces it on the next visit.
        DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = !val;
        musLabel[0].SetActive(musicToggle.isOn);
        musLabel[1].SetActive(!musicToggle.isOn);
    }

    public void OnSFXSwitchToggleChange(bool val)
    {
        PlayerPrefs.SetInt("sfxv", val ? 1 : 0);
        DarkTonic.MasterAudio.MasterAudio.MixerMuted = !val;
        sfxLabel[0].SetActive(sfxToggle.isOn);
        sfxLabel[1].SetActive(!sfxToggle.isOn);
    }

    public void OnJoystickSwitchToggleChange(bool val)
    {
        PlayerPrefs.SetInt("joystick", val ? 1 : 0);
        joystickLeftLabel[0].SetActive(!val);
        joystickLeftLabel[1].SetActive(val);
        joystickRightLabel[0].SetActive(val);
        joystickRightLabel[1].SetActive(!val);
    }

    public void OnWindowedSwitchToggleChange(bool val)
    {
        PlayerPrefs.SetInt("windowed", val ? 1 : 0);
        // Switching to windowed also forces a 1280×720 resolution. Switching back to fullscreen
        // uses the same size.
        Screen.fullScreen = !val;
        Screen.SetResolution(1280, 720, !val);
    }

    Vector3 SmoothInterpolation(Vector3 from, Vector3 to, float t)
    {

        return new Vector3(Mathf.SmoothStep(from.x, to.x, t), Mathf.SmoothStep(from.y, to.y, t), Mathf.SmoothStep(from.z, to.z, t));

    }


    /// <summary>
    /// Draws the center marker's radius in the editor when this object is selected.
    /// </summary>
    public void OnDrawGizmosSelected()
    {

        Gizmos.DrawWireSphere(center.position, radius);
    }

    public void ScrollMission(int dir)
    {
        leftScroll.interactable = false;
        rightScroll.interactable = false;

        missionIndex += dir;
        // Scrolling is limited to unlocked missions. For example, at index 3 with levelUnlocks 3,
        // a +1 scroll clamps back to 3 and focuses the same node again.
        missionIndex = Mathf.Clamp(missionIndex, 0, levelUnlocks);


        FocusTarget(missionNodeArray_[missionIndex]);
        // Both scroll buttons stay off for the length of the slide, so a new scroll cannot start
        // another slide while one is running.
        StartCoroutine(DelayedEvent(timeLength));

    }


    IEnumerator DelayedEvent(float delay)
    {
        yield return new WaitForSeconds(delay);


        leftScroll.interactable = true;
        rightScroll.interactable = true;
    }

}
