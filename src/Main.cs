/*
 * Keeps a single Main alive across scene loads and stores progress in PlayerPrefs: the count of
 * unlocked levels and per-name achievement flags. Other scripts reach it through Instance. It also
 * holds session-only state such as the last played mission and whether the joystick is enabled.
 */
using UnityEngine;




public class Main : FullInspector.BaseBehavior
{
    public AchievementDictionary achievementDictionary;
    private static Main instance = null;

    public bool unlockAllLevels;
    public int targetFrameRate = 60;

    public int previousPlayedMissionInTheSameSession;

    [FullInspector.InspectorButton]
    public void ResetAllPlayerPref()
    {
        PlayerPrefs.DeleteAll();
    }
    [FullInspector.InspectorButton]
    public void UnlockAllMissions()
    {
        SetLevelUnlocks(maxLevel);
    }

    public int maxLevel;


    public float timeOfGameStart;

    public static Main Instance
    {
        get
        {

            // Falls back to searching the scene when no Main has run Awake yet, and keeps the
            // found object across scene loads.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<Main>();
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    private void Awake()
    {
        base.Awake();
        // The first Main to wake becomes the instance; any later copy, such as one in a reloaded
        // scene, destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Destroy(gameObject);
        }

        if (unlockAllLevels)
        {
            Instance.SetLevelUnlocks(Instance.maxLevel);
        }

        // A value of -1 means no mission has been played yet this session, and the mission select
        // screen checks for it.
        previousPlayedMissionInTheSameSession = -1;

        Application.targetFrameRate = targetFrameRate;
    }


    public void SetLevelUnlocks(int levelUnlocked)
    {
        PlayerPrefs.SetInt("LevelUnlocks", levelUnlocked);

    }

    public int GetLevelUnlocks()
    {
        Debug.Log("unlock level is: " + PlayerPrefs.GetInt("LevelUnlocks"));
        // A missing key reads as 0, so before anything is stored this returns 0.
        return PlayerPrefs.GetInt("LevelUnlocks");
    }

    public bool joystickEnabled = true;

    /// <summary>
    /// Pausing stops scaled time and disables joystick input together, and unpausing restores both.
    /// </summary>
    public void SetPauseGame(bool paused)
    {
        if (paused)
        {

            Time.timeScale = 0;
            joystickEnabled = false;
        }
        else
        {
            Time.timeScale = 1;
            joystickEnabled = true;

        }

    }
    public void SetAchievementUnlock(string name)
    {

        PlayerPrefs.SetInt(name, 1);

    }

    public bool GetAchievementUnlock(string name)
    {

        // Any stored value above 0 counts as unlocked, and a missing key counts as locked.
        return PlayerPrefs.GetInt(name) > 0;
    }
}
