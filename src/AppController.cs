/*
 * Keeps one persistent controller for scene loading, the per-profile level list and skill points,
 * and saves progress to PlayerPrefs under keys that end with the profile name. Awake reads the
 * profile name, clears the cached profile, keeps the object across scenes and hides its loader
 * renderers. Start then loads the profile, which can replace the level list, and indexes the
 * levels by id. When a level ends, EndLevel raises its stars, recomputes skill points and saves
 * through the static profile. Each scene load shows the loader renderers first, and
 * OnLevelWasLoaded hides them again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AppController : MonoBehaviour
{
    [NonSerialized]
    public bool bTutorialComplete;
    [NonSerialized]
    public float completition;
    /// <summary>
    /// Every child Renderer, collected in Awake and switched on or off together around scene loads.
    /// </summary>
    Renderer[] loading;
    [NonSerialized]
    public int skillPoints;

    /// <summary>
    /// Appended to every PlayerPrefs key, so each profile keeps its own saved values.
    /// </summary>
    public static string profileName;
    public List<CLevelFinish> levels;

    Dictionary<int, CLevelFinish> dict_levels = new Dictionary<int, CLevelFinish>();

    static AppController instance;

    /// <summary>
    /// Searches the scene when no instance is cached yet; the result is null if no AppController
    /// exists.
    /// </summary>
    public static AppController Instance()
    {
        if (instance != null)
            return instance;
        instance = FindObjectOfType(typeof(AppController)) as AppController;
        return instance;
    }

    void Awake()
    {
        profileName = ProfileController.ProfileName;
        // Clears the cached profile, so the first Profile() call in Start reads PlayerPrefs for
        // the new profile name.
        ResetProfile();
        Debug.Log(profileName);

        instance = this;
        // The object survives scene loads, so OnLevelWasLoaded can hide the loader it showed.
        DontDestroyOnLoad(gameObject);
        loading = GetComponentsInChildren<Renderer>();
        HideLoader();

        Application.targetFrameRate = 60;
    }
    public static void SafeLoadLevel(int i)
    {
        // The loader renderers are enabled before the load, and OnLevelWasLoaded switches them off
        // once the new scene is in.
        Instance().ShowLoader();
        Application.LoadLevel(i);
    }

    public static void SafeLoadLevel(string n)
    {
        Instance().ShowLoader();
        Application.LoadLevel(n);
    }

    public void ShowLoader()
    {
        foreach (Renderer r in loading)
        {
            r.enabled = true;
        }
    }

    public void HideLoader()
    {
        foreach (Renderer r in loading)
        {
            r.enabled = false;
        }
    }

    void OnLevelWasLoaded(int i)
    {
        HideLoader();
    }
    void Start()
    {
        profile = Profile();
        // Built once the profile has loaded, since loading replaces the level list.
        foreach (var item in levels)
        {
            // Dictionary.Add throws on a duplicate key, so each level id must be unique.
            dict_levels.Add(item.id, item);
        }
    }

    public class CProfile
    {
        public bool bTutorialComplete;
        public float completition;
        public List<CLevelFinish> levelResults;

        public CProfile()
        {
            this.levelResults = new List<CLevelFinish>();
        }

        /// <summary>
        /// Each finished level adds (starsBase + 1) * 2.5, and unfinished ones add nothing;
        /// finished levels with 0 and 3 stars give 2.5 + 10 = 12.5.
        /// </summary>
        public void CalcCompletition()
        {
            completition = 0;
            for (int c = 0; c < levelResults.Count; c++)
            {
                if (levelResults[c].bFinished)
                {
                    completition += (levelResults[c].starsBase + 1) * 2.5f;
                }
            }
        }

        public void Save()
        {
            // completition itself is not written to PlayerPrefs; Load recomputes it.
            CalcCompletition();
            PlayerPrefs.SetInt("bTutorialComplete" + AppController.profileName, Bool2Int(this.bTutorialComplete));

            // The list that gets written is the controller's current levels, not the list this
            // profile held.
            levelResults = AppController.Instance().levels;

            foreach (var item in GameData.Instance().skills)
            {
                string key = "skill_" + item.id;
                PlayerPrefs.SetInt(key + AppController.profileName, Bool2Int(item.bUnlocked));
            }

            for (int c = 0; c < levelResults.Count; c++)
            {
                // Keys use the list position c, not the level id, and id_c records which level
                // sits at index c; the third entry writes "stars_2" + profileName.
                string finishedKey = "bFinished_" + c;
                string idKey = "id_" + c;
                string starsKey = "stars_" + c;

                PlayerPrefs.SetInt(finishedKey + AppController.profileName, Bool2Int(this.levelResults[c].bFinished));
                PlayerPrefs.SetInt(idKey + AppController.profileName, this.levelResults[c].id);
                PlayerPrefs.SetInt(starsKey + AppController.profileName, this.levelResults[c].starsBase);

            }
            PlayerPrefs.Save();
        }

        public CProfile Load()
        {
            Debug.Log("Loading files, player: " + profileName);
            // The tutorial key marks that a save exists for this profile; without it, a new
            // profile is created below.
            if (PlayerPrefs.HasKey("bTutorialComplete" + AppController.profileName))
            {
                bTutorialComplete = Int2Bool(PlayerPrefs.GetInt("bTutorialComplete" + AppController.profileName));


                // Reads consecutive indices from 0 until the first missing id key, so the loaded
                // list stops at the first gap.
                for (int c = 0; PlayerPrefs.HasKey("id_" + c + AppController.profileName); c++)
                {
                    string finishedKey = "bFinished_" + c;
                    string idKey = "id_" + c;
                    string starsKey = "stars_" + c;


                    levelResults.Add(new CLevelFinish());
                    levelResults[c].bFinished = Int2Bool(PlayerPrefs.GetInt(finishedKey + AppController.profileName));
                    levelResults[c].id = PlayerPrefs.GetInt(idKey + AppController.profileName);
                    levelResults[c].starsBase = PlayerPrefs.GetInt(starsKey + AppController.profileName);
                    // The name comes from the controller's level at the same index, so that list
                    // must be at least as long as the saved one.
                    levelResults[c].name = AppController.Instance().levels[c].name;

                    // Adds to skillPoints without clearing it first.
                    AppController.Instance().skillPoints += levelResults[c].starsBase;
                }
                // Pads the list with levels added since the last save: with 5 saved and 8
                // configured, indices 0–4 come from the save and 5–7 from the controller's list,
                // and the padded list is saved at once.
                if (levelResults.Count < AppController.Instance().levels.Count)
                {
                    List<CLevelFinish> temp = new List<CLevelFinish>();

                    for (int i = 0; i < AppController.Instance().levels.Count; i++)
                    {
                        if (i < levelResults.Count)
                            temp.Add(levelResults[i]);
                        else
                            temp.Add(AppController.Instance().levels[i]);
                    }
                    AppController.Instance().levels = temp;
                    Debug.LogWarning("Special save cuz new levels");
                    AppController.Save();
                }
                else
                {
                    AppController.Instance().levels = levelResults;
                }
                CalcCompletition();


                foreach (var item in GameData.Instance().skills)
                {
                    string key = "skill_" + item.id;
                    // A skill with no stored key reads 0, so it loads as locked.
                    item.bUnlocked = Int2Bool(PlayerPrefs.GetInt(key + AppController.profileName));
                }
                return this;
            }

            // When no save exists for this profile, a new profile writes the controller's current
            // levels and skill states, and that new object is returned.
            CProfile profile = new CProfile();
            profile.Save();
            return profile;
        }

        public void DEBUG_LOGS()
        {
        }

        public static bool Int2Bool(int i)
        {
            if (i == 0) return false;
            else return true;
        }

        public static int Bool2Int(bool b)
        {
            return b ? 1 : 0;
        }
    }

    static CProfile profile;

    public CLevelFinish GetLevelById(int i)
    {
        return dict_levels[i];
    }

    public static bool IsLevelUnlocked(int id)
    {
        // Indexes levels by position and reports whether that entry is finished.
        return Instance().levels[id].bFinished;
    }

    public static void ResetProfile()
    {
        profile = null;
    }

    public static CProfile Profile()
    {
        // The profile is cached statically, and the first call loads it from PlayerPrefs.
        if (profile == null)
        {
            profile = new CProfile();
            profile.Load();
        }
        return profile;
    }

    public static void Save()
    {
        // Needs Profile() to have run first, because profile stays null until then.
        profile.levelResults = Instance().levels;
        profile.Save();
    }

    public static void OverridedSave()
    {
        // A new CProfile has bTutorialComplete false, so this save writes the tutorial flag as 0
        // along with the current levels.
        CProfile overrided = new CProfile();
        overrided.levelResults = Instance().levels;
        overrided.Save();
    }

    public static void SetAppSpeed(float s)
    {
        Time.timeScale = s;
    }

    public static float GetAppSpeed()
    {
        return Time.timeScale;
    }

    public static void CallEndLevel(int res, int id)
    {
        Instance().EndLevel(res, id);
    }

    public void EndLevel(int result, int id)
    {
        // Here id is a list index, not a key into dict_levels.
        CLevelFinish l = levels[id];
        // Stars can only rise: with 2 stored and a result of 1, starsBase stays 2. A negative
        // result leaves bFinished as it was.
        if (l.starsBase < result)
            l.starsBase = result;

        if (result >= 0)
            l.bFinished = true;

        print("skonczylem level z wynikiem :" + result);
        RecalcSkillPoints();
        Save();


    }

    public void RecalcSkillPoints()
    {
        int total = 0;

        foreach (var item in levels)
        {
            // The stars of every level count, finished or not.
            total += item.starsBase;
        }

        skillPoints = total;
    }
}
