/*
 * Handles the profile screen's confirm dialogs and deletes profiles. Each YesNoMenu variant shows
 * its own confirm panel and hides the main panel. Each ProDel sets that profile's first-run flag,
 * removes its Start key and calls DeleteProfile, which wipes the profile's saved keys and reloads
 * the scene. NoButton cancels by reloading the current scene, which brings back the panels' scene
 * state.
 */
using UnityEngine;

public class ProfileGUI : MonoBehaviour {
	
	public GameObject yesNo, yesNo2, yesNo3;
	public GameObject main;
	
	
	private void YesNoMenu ()
	{
		yesNo.SetActiveRecursively(true);
		main.SetActiveRecursively(false);
	}
	
	private void YesNoMenu2()
	{
		yesNo2.SetActiveRecursively(true);
		main.SetActiveRecursively(false);	
	}
	private void YesNoMenu3()
	{
		yesNo3.SetActiveRecursively(true);
		main.SetActiveRecursively(false);	
	}


	private void ProDel1 ()
	{
		Debug.Log("ProDel1");
		PlayerPrefs.SetInt("isFirstRunProfile1", 1 ); // ustawiam na true
		PlayerPrefs.DeleteKey("Profile1Start");
		DeleteProfile("Profile1");
	}
	
	private void ProDel2 ()
	{
		PlayerPrefs.SetInt("isFirstRunProfile2", 1 ); // ustawiam na true
		PlayerPrefs.DeleteKey("Profile2Start");
		DeleteProfile("Profile2");
	}
	
	private void ProDel3()
	{
		PlayerPrefs.SetInt("isFirstRunProfile3", 1 ); // ustawiam na true
		PlayerPrefs.DeleteKey("Profile3Start");
		DeleteProfile("Profile3");
	}
	
	private void NoButton()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void DeleteProfile(string nameP)
	{
		// The loop runs from 0 to 15 inclusive, covering 16 level slots with keys such as
		// "stars_3Profile1".
		for(int a = 0; a <= 15 ; a++ )
		{
			PlayerPrefs.DeleteKey("bFinished_" + a + nameP);
			PlayerPrefs.DeleteKey("id_" + a + nameP);
			PlayerPrefs.DeleteKey("stars_" + a + nameP);
		}
		// The loop runs from 0 to 32 inclusive, covering 33 skill keys.
		for(int b = 0 ; b <= 32  ;b ++ )
		{
			PlayerPrefs.DeleteKey("skill_"+ b+nameP);
		}
		
		PlayerPrefs.DeleteKey("IntroFirstTime" + nameP);
		PlayerPrefs.DeleteKey("bTutorialComplete" + nameP);
		PlayerPrefs.DeleteKey( "BugsUnlock" + nameP);
		PlayerPrefs.DeleteKey( "UndeadUnlock"+ nameP);
		PlayerPrefs.DeleteKey( "LegionUnlock" +nameP) ;
		PlayerPrefs.DeleteKey( "UnlockBattleMode" +nameP) ;
		PlayerPrefs.DeleteKey( "BarbarianUnlock" +nameP) ;
		PlayerPrefs.DeleteKey( "DestroyFlagCom" +nameP) ;
		
		PlayerPrefs.DeleteKey( "Level1Com" +nameP) ;
		PlayerPrefs.DeleteKey( "Level2Com" +nameP) ;
		PlayerPrefs.DeleteKey( "BonusLevel1" +nameP) ;
		PlayerPrefs.DeleteKey( "BonusLevel2" +nameP) ;
		
		PlayerPrefs.DeleteKey("IloscKufrow"+ nameP);
		
		PlayerPrefs.DeleteKey("Profile1Start" + nameP );
		PlayerPrefs.DeleteKey("Profile2Start" + nameP );
		PlayerPrefs.DeleteKey("Profile3Start" + nameP );
		
		// This key has no profile suffix, so deleting any profile resets it for all of them.
		PlayerPrefs.DeleteKey("VolDef" );
		PlayerPrefs.DeleteKey("IsFullScreenT" + nameP );

		// This removes the same "isFirstRun<name>" key that ProDel1 to ProDel3 set to 1 just
		// before, so the key ends up absent and later reads get their default.
		PlayerPrefs.DeleteKey("isFirstRun"+ nameP);
		// The scene is reloaded so that its objects start again from the changed prefs.
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
