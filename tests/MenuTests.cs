// The menu side as a player drives it: start, profiles, deleting one, the main menu, the intro, the
// credits, saving; then the rules these rest on.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests {
	// The splashes play out, then the logo is tapped and the menu's buttons are live.
	const string OpenMenu = "wait 9;tap click;wait 3;";

	static int Y(string look, string name) {
		return int.Parse(Regex.Match(look, "(?m)^" + name + @" \d+,(\d+)").Groups[1].Value);
	}

	[Fact]
	public void StartShowsTheSplashesThenTheMenu() {
		string[] looks = Screens(Play.Run("look;wait 1.6;look;wait 3;look;wait 2.4;look"));
		Assert.StartsWith("01_Splash 1366x768", looks[0]);
		Assert.DoesNotContain("Splash1", looks[0]);
		Assert.Contains("Splash1 683,384 sprite splash_1", looks[1]);
		Assert.DoesNotContain("Splash2", looks[1]);
		Assert.Contains("Splash2 683,384 sprite splash_2", looks[2]);
		Assert.DoesNotContain("Splash1", looks[2]);
		Assert.StartsWith("02_Menu", looks[3]);
		// A tap on each splash moves on at once; one in the pause between them skips nothing.
		looks = Screens(Play.Run("wait 1.1;tap clicker;wait 0.3;tap clicker;wait 1.3;look;tap clicker;wait 0.8;look"));
		Assert.Contains("Splash2 683,384", looks[0]);
		Assert.StartsWith("02_Menu", looks[1]);
	}

	[Fact]
	public void ASlotStartsItsProfileAndShowsItNextTime() {
		string prefs = Play.NewPrefs("IloscKufrowProfile3=4\n");
		Play p = Play.Run("wait 9;look;tap click;wait 3;look;tap Profile3;wait 0.5;look;quit", prefs);
		string[] looks = Screens(p);
		Assert.Contains("TapToStart", looks[0]);
		Assert.DoesNotContain("Profile3", looks[0]);
		Assert.Matches("(?m)^Label3 1008,544 \"Empty\"$", looks[1]);
		Assert.Matches("(?m)^Chests3 1008,469 \"4\"$", looks[1]);
		Assert.DoesNotContain("Delete3", looks[1]);
		Assert.StartsWith("Intro_Op", looks[2]);
		Assert.Contains("Loading files, player: Profile3", p.Log);
		Assert.Contains("Profile3Start=1", p.Prefs);
		Assert.Contains("bTutorialCompleteProfile3=0", p.Prefs);

		string next = Screens(Play.Run(OpenMenu + "look;quit", prefs))[0];
		Assert.Matches("(?m)^Label3 1008,544 \"Profile 3\"$", next);
		Assert.Matches("(?m)^Delete3 1008,614 sprite button_delete$", next);
		Assert.Matches("(?m)^Label1 358,544 \"Empty\"$", next);
	}

	[Fact]
	public void DeletingAProfileEmptiesItsSlot() {
		string prefs = Play.NewPrefs("Profile1Start=1\nProfile2Start=1\nIloscKufrowProfile2=5\nstars_0Profile2=3\nIntroFirstTimeProfile2=2\n");
		Play p = Play.Run(OpenMenu + "tap Delete2;look;tap No2;look;tap Delete2;tap Yes2;wait 0.5;tap click;wait 3;look;quit", prefs);
		string[] looks = Screens(p);
		Assert.Contains("DeleteText2 683,459 \"Delete profile 2?\"", looks[0]);
		Assert.Contains("Yes2 ", looks[0]);
		Assert.DoesNotContain("Yes2 ", looks[1]);
		Assert.Matches("(?m)^Label2 683,544 \"Profile 2\"$", looks[1]);
		Assert.Matches("(?m)^Label2 683,544 \"Empty\"$", looks[2]);
		Assert.Matches("(?m)^Chests2 683,469 \"0\"$", looks[2]);
		Assert.DoesNotContain("Delete2", looks[2]);
		Assert.Matches("(?m)^Label1 358,544 \"Profile 1\"$", looks[2]);
		Assert.DoesNotContain("Profile2", p.Prefs);
		Assert.Contains("Profile1Start=1", p.Prefs);
	}

	[Fact]
	public void MainMenuButtonsAndTheQuitPanel() {
		Play p = Play.Run(OpenMenu + "tap Play;wait 1;tap Options;tap Options;look;tap Back;wait 0.5;tap click;wait 3;key Escape;look;tap No;look;tap Credits;wait 0.5;look;quit");
		string[] looks = Screens(p);
		// Play with no profile started does nothing; a second tap on Options leaves its panel open.
		Assert.DoesNotContain("Exception", p.Log);
		Assert.Contains("OptionsText 683,534 \"OPTIONS\"", looks[0]);
		Assert.Contains("QuitText 683,459 \"Quit the game?\"", looks[1]);
		Assert.Contains("No 783,334 sprite button_no", looks[1]);
		Assert.DoesNotContain("QuitText", looks[2]);
		Assert.StartsWith("04_Credits", looks[3]);

		// Exit quits, as does Yes on the quit panel: nothing runs after it, and the prefs are written.
		p = Play.Run(OpenMenu + "tap Exit;look", Play.NewPrefs("Profile2Start=1\n"));
		Assert.Equal("", p.Screen);
		Assert.Contains("Profile2Start=1", p.Prefs);
		p = Play.Run(OpenMenu + "key Escape;tap Yes;look");
		Assert.Equal("", p.Screen);
		Assert.Contains("Yes!", p.Log);

		// Music turned off in a level's pause menu: back in the menu, its taps make no sound.
		string seed = "Profile1Start=1\nIntroFirstTimeProfile1=2\nbTutorialCompleteProfile1=1\nid_0Profile1=3\nbFinished_0Profile1=1\nstars_0Profile1=3\n";
		p = Play.Run(OpenMenu + "tap Profile1;wait 1;click 600 300;wait 0.5;tap Stone2;wait 1;tap Pause;wait 0.5;tap Music;tap Exit;wait 1;tap ReturnMenu;wait 0.5;tap click;wait 3;tap Credits;wait 0.5;look;quit", Play.NewPrefs(seed));
		Assert.StartsWith("04_Credits", Screens(p)[0]);
		Assert.Single(Regex.Matches(p.Log, "sound: menu_click"));
	}

	[Fact]
	public void TheIntroPlaysThenTheMap() {
		// The narration with its lines in turn, then the king, whom a tap skips to the map.
		Play p = Play.Run(OpenMenu + "tap Profile1;wait 1;look;wait 3;look;wait 9;look;click 600 300;wait 0.5;look;quit");
		string[] looks = Screens(p);
		Assert.StartsWith("Intro_Op", looks[0]);
		Assert.Contains("IntroLine1 683,134 \"intro line 1\"", looks[0]);
		Assert.Contains("IntroLine2 683,134 \"intro line 2\"", looks[1]);
		Assert.DoesNotContain("IntroLine1", looks[1]);
		Assert.StartsWith("Intro_King", looks[2]);
		Assert.Contains("King 683,334 sprite king", looks[2]);
		Assert.StartsWith("03_Map", looks[3]);
		Assert.Contains("ReturnMenu_sprite", looks[3]);
		Assert.Contains("sound: intro_narration", p.Log);
		Assert.Contains("sound: king_speech", p.Log);
		Assert.Contains("IntroFirstTimeProfile1=2", p.Prefs);
	}

	[Fact]
	public void VictoryZoomsOutThenTheCreditsRollUpStopAndGoBack() {
		// Levels 1 to 11 won: Level_12 is open; the cheat menu wins it.
		string seed = "Profile1Start=1\nIntroFirstTimeProfile1=2\nbTutorialCompleteProfile1=1\n";
		for(int i = 0; i < 11; i++) {
			seed += "id_" + i + "Profile1=" + (i + 3) + "\nbFinished_" + i + "Profile1=1\nstars_" + i + "Profile1=3\n";
		}
		Play p = Play.Run(OpenMenu + "tap Profile1;wait 1;click 600 300;wait 0.5;tap Stone12;wait 1;click 1316 80;click 1316 280;wait 0.5;look;wait 3;look;wait 14;look;wait 2;look;wait 23;look;tap Back;wait 0.5;look;quit", Play.NewPrefs(seed));
		string[] looks = Screens(p);
		Assert.StartsWith("VictoryScreen", looks[0]);
		Assert.DoesNotContain("VictoryCrowd", looks[0]);
		Assert.True(Y(looks[1], "VictoryText") < Y(looks[0], "VictoryText"));
		Assert.Contains("VictoryCrowd 683,38 sprite victory_crowd", looks[1]);
		Assert.DoesNotContain("EnemyInfo", looks[1]);
		Assert.Contains("sound: victory_music", p.Log);
		Assert.StartsWith("04_Credits", looks[2]);
		Assert.True(Y(looks[3], "CreditsLine1") > Y(looks[2], "CreditsLine1"));
		Assert.Contains("CreditsLine8 683,384 \"Thanks for playing\"", looks[4]);
		Assert.Contains("koniec logo", p.Log);
		Assert.StartsWith("02_Menu", looks[5]);
	}

	[Fact]
	public void ProgressIsSavedAtQuitAndShownAtTheNextStart() {
		string prefs = Play.NewPrefs();
		Play p = Play.Run(OpenMenu + "tap Profile2;wait 1;click 600 300;wait 0.5;click 1316 130;wait 0.5;quit", prefs);
		Assert.Contains("game center: authenticate local player", p.Log);
		Assert.Contains("game center: get achievements", p.Log);
		Assert.Contains("IloscKufrowProfile2=3", p.Prefs);
		Assert.Contains("IntroFirstTimeProfile2=2", p.Prefs);
		Assert.Contains("id_0Profile2=3", p.Prefs);
		string next = Screens(Play.Run(OpenMenu + "look;quit", prefs))[0];
		Assert.Matches("(?m)^Label2 683,544 \"Profile 2\"$", next);
		Assert.Matches("(?m)^Chests2 683,469 \"3\"$", next);
	}

	// The rules the jobs rest on.

	[Fact]
	public void MenuDefSetPicksWindowedOnlyForIsFullScreenT1() {
		Assert.StartsWith("scene 01_Splash 1024x768", Play.Run("look", Play.NewPrefs("IsFullScreenT=1\n")).Screen);
		Assert.StartsWith("scene 01_Splash 1366x768", Play.Run("look", Play.NewPrefs("IsFullScreenT=2\n")).Screen);
	}

	[Fact]
	public void IntroFirstTimeRoutesASlotOrPlayToTheIntroOrTheMap() {
		// Profile2 has not seen the intro: its slot goes to Intro_Op (a tap skips to the map). Profile1 has:
		// its slot and Play go straight to the map once this run's intro is over.
		string prefs = Play.NewPrefs("Profile1Start=1\nIntroFirstTimeProfile1=2\n");
		Play p = Play.Run(OpenMenu + "tap Profile2;wait 1;look;click 600 300;wait 0.5;look;tap ReturnMenu;wait 0.5;tap click;wait 3;tap Profile1;wait 1;look;tap ReturnMenu;wait 0.5;tap click;wait 3;tap Play;wait 1;look;quit", prefs);
		string[] looks = Screens(p);
		Assert.StartsWith("Intro_Op", looks[0]);
		Assert.StartsWith("03_Map", looks[1]);
		Assert.StartsWith("03_Map", looks[2]);
		Assert.StartsWith("03_Map", looks[3]);
		Assert.Single(Regex.Matches(p.Log, "sound: intro_narration"));
		Assert.Contains("IntroFirstTimeProfile2=2", p.Prefs);
		// At a run's first menu visit there is no App yet: Play starts the last started profile as its slot does.
		p = Play.Run(OpenMenu + "tap Play;wait 1;look;quit", Play.NewPrefs("Profile2Start=1\n"));
		Assert.StartsWith("Intro_Op", Screens(p)[0]);
		Assert.Contains("Loading files, player: Profile2", p.Log);
	}

}

// The rules that need no scene, run in-process on the engine stand-in.
[Collection("engine")]
public class MenuRuleTests {
	[Fact]
	public void DeletingAProfileWipesOnlyItsKeys() {
		PlayerPrefs.path = Path.GetTempFileName();
		string[] keys = { "bFinished_0", "id_15", "stars_7", "skill_0", "skill_32", "IntroFirstTime", "bTutorialComplete", "BugsUnlock", "UndeadUnlock", "LegionUnlock", "UnlockBattleMode", "BarbarianUnlock", "DestroyFlagCom", "Level1Com", "Level2Com", "BonusLevel1", "BonusLevel2", "IloscKufrow", "isFirstRun" };
		foreach(string k in keys) {
			PlayerPrefs.SetInt(k + "Profile1", 1);
			PlayerPrefs.SetInt(k + "Profile3", 1);
		}
		PlayerPrefs.SetInt("Profile1Start", 1);
		PlayerPrefs.SetInt("Profile3Start", 1);
		PlayerPrefs.SetInt("VolDef", 1);
		GameObject o = new GameObject("ProfileGUI");
		o.AddComponent<ProfileGUI>();
		o.SendMessage("ProDel3");
		Object.DestroyImmediate(o);
		foreach(string k in keys) {
			Assert.False(PlayerPrefs.HasKey(k + "Profile3"), k);
			Assert.True(PlayerPrefs.HasKey(k + "Profile1"), k);
		}
		Assert.False(PlayerPrefs.HasKey("Profile3Start"));
		Assert.True(PlayerPrefs.HasKey("Profile1Start"));
		// The volume key has no profile: wiping any profile drops it.
		Assert.False(PlayerPrefs.HasKey("VolDef"));
	}

	[Fact]
	public void AProfilesProgressIsKeptAcrossAQuitAndANewStart() {
		PlayerPrefs.path = Path.GetTempFileName();
		ProfileController.ProfileName = "Profile3";
		GameObject[] made = Start(out AppController app);
		AppController.Profile();
		GameData.Instance().skills[1].bUnlocked = true;
		AppController.CallEndLevel(2, 0);
		PlayerPrefs.Save();
		foreach(GameObject g in made) {
			Object.DestroyImmediate(g);
		}

		// A new start reads the prefs file afresh.
		string copy = Path.GetTempFileName();
		File.Copy(PlayerPrefs.path, copy, true);
		PlayerPrefs.path = copy;
		made = Start(out app);
		AppController.Profile();
		Assert.True(app.levels[0].bFinished);
		Assert.Equal(2, app.levels[0].starsBase);
		Assert.False(app.levels[1].bFinished);
		Assert.Equal(2, app.skillPoints);
		Assert.True(GameData.Instance().skills[1].bUnlocked);
		Assert.False(GameData.Instance().skills[0].bUnlocked);
		foreach(GameObject g in made) {
			Object.DestroyImmediate(g);
		}
	}

	// GameData with two skills and an App with three levels, as the splash and a profile slot make them.
	static GameObject[] Start(out AppController app) {
		GameData data = null;
		AppController a = null;
		Engine.Build(() => {
			data = new GameObject("GameData").AddComponent<GameData>();
			data.enemyData = new List<GameData.EnemyData>();
			data.towerData = new List<GameData.TowerStatData>();
			data.skills = new List<GameData.CSkill>();
			for(int i = 0; i < 2; i++) {
				GameData.CSkill s = new GameData.CSkill();
				s.id = 90 + i;
				s.name = "menu test skill " + i;
				data.skills.Add(s);
			}
			a = new GameObject("App").AddComponent<AppController>();
			a.levels = new List<CLevelFinish>();
			for(int i = 0; i < 3; i++) {
				CLevelFinish l = new CLevelFinish();
				l.id = 3 + i;
				l.name = "Level_" + (i + 1);
				a.levels.Add(l);
			}
		});
		app = a;
		return new GameObject[] { data.gameObject, a.gameObject };
	}
}
