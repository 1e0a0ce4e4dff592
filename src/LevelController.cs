/*
 * Runs one level: it tracks city HP, the number of living monsters, what is selected (a tower
 * socket or a skill) and the end of the level. Monsters are counted through the static AddMonster
 * and RemoveMonster. When no new wave can be called and the count reaches zero, or when LootCity
 * drops HP to zero, EndCounter waits three seconds and calls EndLevel. EndLevel runs once: it
 * turns remaining HP into a result, reports it to AppController, shows a dialog or the end panel
 * and writes per-profile progress and achievement reports. Taps on the child TouchZone either drop
 * the socket selection or fire the armed skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public AudioClip clip_music;
    /// <summary>
    /// Cached singleton. Awake sets it, and Instance() searches the scene while it is null.
    /// </summary>
    static  LevelController 	_instance;
    
    SelectorController 			_selector;
    
    /// <summary>
    /// Guards EndLevel so its body runs only once, even when EndCounter has been started by both
    /// the HP path and the monster path.
    /// </summary>
    bool                        bLevelEnd = false;
    
	/// <summary>
	/// City hit points. LootCity lowers them and GetResult maps them to the level result.
	/// </summary>
	public int 					HP = 15;
    /// <summary>
    /// Handed to MoneyController.SetMoney in Awake.
    /// </summary>
    public int  				startMoney = 500;
    
    /// <summary>
    /// Passed to AppController.CallEndLevel together with the result.
    /// </summary>
    public int                  id = -1;
    
    /// <summary>
    /// Optional dialog played before the end panel on a win. When it is null, or the level is lost,
    /// the panel is shown directly.
    /// </summary>
    public 	DialogController	endLevelDialog;
    
    /// <summary>
    /// Child TouchZone found in Awake; its onTouchBegin is routed to OnNullClicked.
    /// </summary>
    TouchZone 					_nullClicker;
    
    /// <summary>
    /// Static count of living monsters, raised by AddMonster and lowered by RemoveMonster. Nothing
    /// in this class resets it, so it carries over between level loads.
    /// </summary>
    static int                  nMonsterAtLevel = 0;
    
    /// <summary>
    /// Holds -1 until EndLevel stores GetResult in it; ShowEndPanel and Achievement read it
    /// afterwards.
    /// </summary>
    int                         levelResult = -1;
    
    // PRIVATE /////////////////////////////////////////////
    
    public enum ESelectionType
    {
        None,
        Tower,
        Skill,
    }
    
    /// <summary>
    /// Decides what a tap on the background zone does in OnNullClicked.
    /// </summary>
    ESelectionType              selectionType = ESelectionType.None;
    /// <summary>
    /// The socket the selector is showing, or null.
    /// </summary>
    TowerSocketController       selectedSocket;

    /// <summary>
    /// Static flag polled by Update. While it is true, the next frame starts clip_music and clears
    /// it. EndLevel also clears it.
    /// </summary>
    static public bool isMusicOnLevelPlaying = true;

    /// <summary>
    /// Searches the scene only while the cache is null. It can return null when no LevelController
    /// exists, which RemoveMonster checks for.
    /// </summary>
    public static LevelController Instance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(LevelController)) as LevelController;
        }
        return _instance;
    }

    /// <summary>
    /// Raises the shared count that RemoveMonster lowers.
    /// </summary>
    public static void AddMonster() { nMonsterAtLevel++; }

    public static void RemoveMonster()
    {
        // Example: with no new wave to call and one monster left, this takes the count from 1 to 0
        // and starts the three-second end countdown.
        nMonsterAtLevel--;

        // While the level unloads its enemies are destroyed with it, and there is no level left to end.
        if (!WaveController.CanCallNewWave() && nMonsterAtLevel == 0 && Instance() != null)
        {
            // The coroutine is started on the instance because a static method cannot start one by
            // itself.
            Instance().StartCoroutine(Instance().EndCounter());
        }
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale. A second countdown started by another path is
    /// absorbed by the bLevelEnd guard in EndLevel.
    /// </summary>
    public IEnumerator EndCounter()
    {
        Debug.Log("EndCounter");

        yield return new WaitForSeconds(3);

        Debug.Log("Konicowe 2");
        EndLevel();
    }

    public static TouchZone GetNullClicker() { return Instance()._nullClicker; }
    
    /// <summary>
    /// Records the new selection kind and clears the other kind: choosing a tower drops the armed
    /// skill, and choosing a skill drops the selected socket.
    /// </summary>
    public void SelectionType(ESelectionType type)
    {
        selectionType = type;
        
        switch (selectionType)
        {
        case ESelectionType.None:
            break;
            
        case ESelectionType.Tower:
            SkillController.Instance().DeselectSkill();
            break;
            
        case ESelectionType.Skill:
            DeselectSocket();
            break;
        }
    }
    
    /// <summary>
    /// Acts on a tap on the background zone by selection kind. In tower mode it clears the socket
    /// selection, and in skill mode it fires the skill at the tap position.
    /// </summary>
    void OnNullClicked(TouchZone z)
    {
        switch (selectionType)
        {
            case ESelectionType.None:
                break;
            
            case ESelectionType.Tower:
                DeselectSocket();
                break;
            
            case ESelectionType.Skill:
                SkillController.Instance().UseSkill(z.GetClickPos());
                break;
        }
    }
    
    /// <summary>
    /// Subtracts power from HP. At zero or below, HP is clamped to 0 and the end countdown starts;
    /// the status bar is updated in every case. Each later call that leaves HP at 0 starts another
    /// countdown, and EndLevel's guard makes the extra ones do nothing.
    /// </summary>
    public void LootCity(int power)
    {
        HP -= power;
        if (HP <= 0)
        {
			HP = 0;
            StartCoroutine(EndCounter());
		}
        
        StatusBarController.SetHP(HP);
    }
    
    public void MoneyAdd(int i)
    {
        MoneyController.MoneyEarn(i);
    }
    
    public void MoneyRemove(int i)
    {
        MoneyController.MoneySpend(i);
    }

    /// <summary>
    /// Maps HP to a result: 0 or less gives -1 (lost), 1 to 15 gives 1, 16 to 25 gives 2, and above
    /// 25 gives 3. The later checks overwrite result, so HP 30 passes all three and ends at 3; an
    /// untouched starting HP of 15 gives 1.
    /// </summary>
    int GetResult() 
    {            
        if (HP <= 0)
        {
            return -1;
        }
        
        int result = 0;
        
        if (HP >= 1) result = 1;
        if (HP > 15) result = 2;
        if (HP > 25) result = 3;
        
        return result;
    }
    
    /// <summary>
    /// Finishes the level once: it stores and reports the result, shows the end screen and updates
    /// saved progress. The music flag is cleared before the guard, on every call.
    /// </summary>
    public void EndLevel()
    {
        isMusicOnLevelPlaying = false;
        if (!bLevelEnd)
        {
            bLevelEnd = true;
            
            if (HP <= 0)
            {
                print("FAIL");
            }
            else {
                // On the first win of Level_1 for the current profile, this sets that profile's
                // DestroyFlagCom key to 1. Later wins find the key already set and skip this
                // block.
                if (PlayerPrefs.GetInt("DestroyFlagCom" + AppController.profileName, 0) == 0 && Application.loadedLevelName == "Level_1") {
                    Debug.Log("Nazwa mapy " + Application.loadedLevelName);
                    Debug.Log("destriy flag  " + PlayerPrefs.GetInt("DestroyFlagCom" + AppController.profileName, 0));
                    PlayerPrefs.SetInt("DestroyFlagCom" + AppController.profileName, 1);
                    Debug.Log("destriy flag  " + PlayerPrefs.GetInt("DestroyFlagCom" + AppController.profileName, 0));
                }
                print("EEEND");
            }
            // Read after the branch above, so a loss stores -1 and a win stores 1 to 3.
            levelResult = GetResult();
            AppController.CallEndLevel(levelResult, id);
            
            // Only a win with a dialog assigned plays the dialog, and ShowEndPanel runs when the
            // dialog signals ready. Losses and levels without a dialog go straight to the panel.
            if (endLevelDialog != null && levelResult > 0)
            {
                audio.Stop();
                // Subscribed with +=, and the guard above keeps it from being added twice within
                // one level.
                endLevelDialog.onDialogReady += ShowEndPanel;
                endLevelDialog.StartDialogSequence();
                print("END SCREEEEEEEN");
            }
            else
            {
                ShowEndPanel();
                print ("EEEEEEEEEEEEEE");
            }

            // Runs right after the dialog is started, not after it finishes, so saved progress is
            // written without waiting for the player.
            Achievement();
        }
    }

    /// <summary>
    /// Per-level bookkeeping keyed by scene name and profile name. For the numbered levels, a
    /// result of 1 or 2 reports that level's achievement at 30 or 60. A result of 3 reports 100
    /// only the first time, using a per-profile key named after the scene as the marker. Some
    /// levels also set completion or unlock keys, and bonus levels only store their result.
    /// </summary>
    private void Achievement()
    {
        string name = Application.loadedLevelName;

        if (name == "Level_1")
        {
            // Any win marks Level_1 complete for the profile; a loss (-1) leaves the key as it
            // was.
            if (levelResult > 0) PlayerPrefs.SetInt("Level1Com" + AppController.profileName, 1);
            if (levelResult == 1)
            {
                // On Level_1, results 1 and 2 report without showing the completion banner, unlike
                // the later levels.
                GameCenterBinding.reportAchievement("1", 30);
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("1", 60);
            }
            if (levelResult == 3)
            {
                // The key is the scene name plus the profile name, so a repeat three-star win
                // skips the 100 report and the banner. The key is then set to 1 either way.
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("1", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_2")
        {
            if (levelResult > 0) PlayerPrefs.SetInt("Level2Com" + AppController.profileName, 1);
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("2", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("2", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("2", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_3")
        {
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("3", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("3", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("3", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_4")
        {
            // This unlock sits outside the result checks, so it is written whenever Level_4 ends,
            // including on a loss.
            PlayerPrefs.SetInt("BugsUnlock" + AppController.profileName, 1);
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("4", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("4", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("4", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_5")
        {
            // As with Level_4, this is set on any ending of the level.
            PlayerPrefs.SetInt("UndeadUnlock" + AppController.profileName, 1);
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("5", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("5", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("5", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_6")
        {
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("6", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("6", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("6", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_7")
        {
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("7", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("7", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("7", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_8")
        {
            // Set on any ending of Level_8, win or loss.
            PlayerPrefs.SetInt("LegionUnlock" + AppController.profileName, 1);
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("8", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("8", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("8", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_9")
        {
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("9", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("9", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("9", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_10")
        {
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("10", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("10", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("10", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_11")
        {
            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("11", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("11", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("11", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        if (name == "Level_12")
        {
            // Set on any ending of Level_12; battle mode and achievement 13 below need a win.
            PlayerPrefs.SetInt("BarbarianUnlock" + AppController.profileName, 1);

            // Any win of Level_12 unlocks battle mode and reports achievement 13 at 100, before
            // the level's own 30, 60 or 100 report.
            if (levelResult == 1 || levelResult == 2 || levelResult == 3)
            {
                PlayerPrefs.SetInt("UnlockBattleMode" + AppController.profileName, 1);
                GameCenterBinding.reportAchievement("13", 100);
                GameCenterBinding.showCompletionBannerForAchievements();
            }

            if (levelResult == 1)
            {
                GameCenterBinding.reportAchievement("12", 30);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 2)
            {
                GameCenterBinding.reportAchievement("12", 60);
                GameCenterBinding.showCompletionBannerForAchievements();
            }
            if (levelResult == 3)
            {
                if (PlayerPrefs.GetInt(name + AppController.profileName, 0) == 0)
                {
                    GameCenterBinding.reportAchievement("12", 100);
                    GameCenterBinding.showCompletionBannerForAchievements();
                }
                PlayerPrefs.SetInt(name + AppController.profileName, 1);
            }
        }

        // Bonus levels store the result itself (1 to 3) and report no achievement. A loss writes
        // nothing, and a later lower result overwrites a higher one.
        if (name == "LevelBonus_1")
        {
            if (levelResult == 1)
            {
                PlayerPrefs.SetInt("BonusLevel1" + AppController.profileName, 1);
            }
            if (levelResult == 2)
            {
                PlayerPrefs.SetInt("BonusLevel1" + AppController.profileName, 2);
            }
            if (levelResult == 3)
            {
                PlayerPrefs.SetInt("BonusLevel1" + AppController.profileName, 3);
            }
        }

        if (name == "LevelBonus_2")
        {
            if (levelResult == 1)
            {
                PlayerPrefs.SetInt("BonusLevel2" + AppController.profileName, 1);
            }
            if (levelResult == 2)
            {
                PlayerPrefs.SetInt("BonusLevel2" + AppController.profileName, 2);
            }
            if (levelResult == 3)
            {
                PlayerPrefs.SetInt("BonusLevel2" + AppController.profileName, 3);
            }
        }
    }
    
    /// <summary>
    /// Last step of EndLevel, reached directly or through the dialog's ready event. It saves
    /// AppController's skillPoints under the IloscKufrow prefix that IleSkrzyn reads, stops the
    /// level audio and opens the end panel with the stored result.
    /// </summary>
    void ShowEndPanel()
    {
        PlayerPrefs.SetInt("IloscKufrow" + AppController.profileName, AppController.Instance().skillPoints);
        audio.Stop();
        InGameMenuController.Instance().ShowEndGamePanel(levelResult);
    }
    
    /// <summary>
    /// Registers the singleton, wires the background touch zone and pushes starting HP and money to
    /// the status bar and the money store. A child TouchZone is required, or the handler assignment
    /// throws. When SoundController reports music off, the source is muted by volume instead of
    /// being stopped.
    /// </summary>
    void Awake()
    {
        _instance = this;
        _selector  = FindObjectOfType(typeof(SelectorController)) as SelectorController;
        _nullClicker = GetComponentInChildren<TouchZone>();
        _nullClicker.onTouchBegin = OnNullClicked;
        
        StatusBarController.SetHP(HP);
        MoneyController.SetMoney(startMoney);

        if (!SoundController.IsMusicActive() )
        {
            audio.volume = 0;
        }

        // Resets time scale to normal each time a level loads.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Starts the music on the first frame the static flag is true, then clears the flag so the
    /// music is started only once. Once EndLevel has cleared the flag, the music is not restarted
    /// from here.
    /// </summary>
    void Update()
    {
        if (isMusicOnLevelPlaying)
        {
            audio.clip = clip_music;
            audio.Play();
            isMusicOnLevelPlaying = false;
        }
    }

    public TowerSocketController GetSelectedSocket()
    {
        return selectedSocket;
    }
    
    // TOWER SOCKETS /////////////////////////////////////////
    
    public static void SelectSocket(TowerSocketController tsc)
    {
        Instance().SetSocketSelection(tsc);
    }

    /// <summary>
    /// Selecting the socket that is already selected toggles it off, and selecting a different one
    /// moves the selection. Example: with A selected, selecting B hides the selector, stores B and
    /// then shows the selector on B. Selecting A again instead leaves nothing selected, and the
    /// selector stays hidden.
    /// </summary>
    public void SetSocketSelection(TowerSocketController tsc)
    {
        // Switching to tower mode first drops any armed skill.
        SelectionType(ESelectionType.Tower);
        
        if (selectedSocket != null)
        {
            if (tsc != selectedSocket)
            {
                DeselectSocket();
                selectedSocket = tsc;
            }
            else
            {
                DeselectSocket();
            }
        }
        else
        {
            selectedSocket = tsc;
        }
        
        if (selectedSocket != null)
        {
            SetSocketView();
            _selector.SetSocket(selectedSocket);
        }
    }

    public static void Deselect()
    {
        Instance().DeselectSocket();
    }

    /// <summary>
    /// Does nothing when no socket is selected, so repeated calls leave the selector alone.
    /// </summary>
    public void DeselectSocket()
    {
        if (selectedSocket != null)
        {
            selectedSocket = null;
            _selector.HideSelector();
        }
    }
    
    void SetSocketView()
    {
    }

    /// <summary>
    /// Sets the volume of this object's AudioSource, the one that plays clip_music.
    /// </summary>
    public void SetAudioVol(float v)
    {
        audio.volume = v;
    }
}
