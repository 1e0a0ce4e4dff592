using UnityEngine;

/// <summary>
/// Profile screen: confirm dialogs and wiping the saved data of profiles 1 to 3.
/// </summary>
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
		// Marks the slot as a first run again so it starts fresh.
		PlayerSave.SetInt("isFirstRunProfile1", 1 ); // ustawiam na true
		PlayerSave.DeleteKey("Profile1Start");
		DeletePro1("Profile1");
	}
	
	private void ProDel2 ()
	{
		PlayerSave.SetInt("isFirstRunProfile2", 1 ); // ustawiam na true
		PlayerSave.DeleteKey("Profile2Start");
		DeletePro1("Profile2");
	}
	
	private void ProDel3()
	{
		PlayerSave.SetInt("isFirstRunProfile3", 1 ); // ustawiam na true
		PlayerSave.DeleteKey("Profile3Start");
		DeletePro1("Profile3");
	}
	
	private void NoButton()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Deletes every per-profile key and reloads the scene. Level keys cover indices 0 to 15 and
	/// skill keys 0 to 32, inclusive.
	/// </summary>
	public void DeletePro1(string namePro)
	{
		string nameP = namePro;
		for(int a = 0; a <= 15 ; a++ )
		{
			PlayerSave.DeleteKey("bFinished_" + a + nameP);
			PlayerSave.DeleteKey("id_" + a + nameP);
			PlayerSave.DeleteKey("stars_" + a + nameP);
		}
		for(int b = 0 ; b <= 32  ;b ++ )
		{
			PlayerSave.DeleteKey("skill_"+ b+nameP);
		}
		
		PlayerSave.DeleteKey("IntroFirstTime" + nameP);
		PlayerSave.DeleteKey("bTutorialComplete" + nameP);
		PlayerSave.DeleteKey( "BugsUnlock" + nameP);
		PlayerSave.DeleteKey( "UndeadUnlock"+ nameP);
		PlayerSave.DeleteKey( "LegionUnlock" +nameP) ;
		PlayerSave.DeleteKey( "UnlockBattleMode" +nameP) ;
		PlayerSave.DeleteKey( "BarbarianUnlock" +nameP) ;
		PlayerSave.DeleteKey( "DestroyFlagCom" +nameP) ;
		
		PlayerSave.DeleteKey( "Level1Com" +nameP) ;
		PlayerSave.DeleteKey( "Level2Com" +nameP) ;
		PlayerSave.DeleteKey( "BonusLevel1" +nameP) ;
		PlayerSave.DeleteKey( "BonusLevel2" +nameP) ;
		
		PlayerSave.DeleteKey("IloscKufrow"+ nameP);
		
		PlayerSave.DeleteKey("Profile1Start" + nameP );
		PlayerSave.DeleteKey("Profile2Start" + nameP );
		PlayerSave.DeleteKey("Profile3Start" + nameP );
		
		// VolDef has no profile suffix, so wiping any profile resets it for all of them.
		PlayerSave.DeleteKey("VolDef" );
		PlayerSave.DeleteKey("IsFullScreenT" + nameP );

		PlayerSave.DeleteKey("isFirstRun"+ nameP);
		// The reload rebuilds the UI from the emptied save.
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
