// The in-battle extras played through the host: battle skills, pause and speed, dialogs and
// tutorials, cheats, scene effects and an enemy's info panel; then the rules they rest on: the pause
// freezing the game and the speed kept across it, each cheat's result.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Play;

public class ExtrasTests {
	const string ToLevel1 = ToMap + "tap Stone1;wait 2;";
	const string PastTutorial = "tap Dialog_Skip;wait 1.5;tap TutorialSkip;wait 1;";
	// The cheat menu's buttons at 1366x768 (GUI rects from the bottom right corner).
	const string CheatMenu = "click 1316 80;", Lose = "click 1316 130;", Money = "click 1316 180;", AddHP = "click 1316 230;", WinMax = "click 1316 280;", Win1HP = "click 1316 330;";

	static bool Shows(string look, string name) {
		return Line(look, name) != null;
	}

	static int Count(string log, string line) {
		return Regex.Matches(log, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	// Two scouts for the horn; the shells land on the goblins walking in from the left, where no tower reaches.
	[Fact]
	public void SkillsFireWhereTheGroundIsTappedAndComeBack() {
		Play p = Play.Run(ToLevel1 + PastTutorial + "tap Socket6;wait 0.5;tap BtnLeft;tap BtnLeft;tap Socket5;wait 0.5;tap BtnLeft;tap BtnLeft;tap CallWave;wait 6;look;tap S_Art;click 300 540;wait 0.2;look;wait 2.2;look;tap S_Rune;click 500 300;tap S_Horn;wait 0.1;look;wait 30;look;");
		string[] l = Screens(p);
		Assert.False(Shows(l[0], "LifeBar(Clone)"));
		Assert.StartsWith("AimShot(Clone) 300,540", Line(l[1], "AimShot(Clone)"));
		Assert.False(Shows(l[1], "S_Art_sprite"));
		Assert.Contains("sound: S_Art_use", p.Log);
		Assert.Contains("sound: Mortar_hit", p.Log);
		Assert.True(Shows(l[2], "LifeBar(Clone)"));
		Assert.StartsWith("Skill_Rune(Clone) 500,300", Line(l[3], "Skill_Rune(Clone)"));
		Assert.Equal(2, l[3].Split('\n').Count(s => s.StartsWith("BuffHorn(Clone) ")));
		Assert.False(Shows(l[3], "S_Rune_sprite"));
		Assert.False(Shows(l[3], "S_Horn_sprite"));
		foreach(string s in new[] { "S_Art_sprite", "S_Rune_sprite", "S_Horn_sprite" }) {
			Assert.True(Shows(l[4], s));
		}
	}

	// SFX off silences the clicks after it; music off keeps the restarted level silent.
	[Fact]
	public void PauseMenuInfoPanelAndSpeedButton() {
		Play p = Play.Run(ToLevel1 + PastTutorial + "tap Pause;wait 0.1;look;tap SFX;tap Resume;wait 0.5;look;key Escape;wait 0.1;look;tap Music;key Escape;wait 0.5;tap Info;wait 0.1;look;tap InfoResume;wait 0.1;look;tap Speed;look;tap Speed;look;tap Pause;wait 0.1;tap Restart;wait 2;look;tap Dialog_Skip;wait 1.5;tap Pause;wait 0.1;tap Exit;wait 1;look;");
		string[] l = Screens(p);
		Assert.True(Shows(l[0], "Resume_sprite"));
		Assert.False(Shows(l[1], "Resume_sprite"));
		Assert.True(Shows(l[2], "Resume_sprite"));
		Assert.True(Shows(l[3], "TowersInfo"));
		Assert.False(Shows(l[3], "Resume_sprite"));
		Assert.False(Shows(l[4], "TowersInfo"));
		Assert.EndsWith("sprite play", Line(l[5], "Speed_sprite"));
		Assert.EndsWith("sprite FF", Line(l[6], "Speed_sprite"));
		Assert.True(Shows(l[7], "Dialog_Commander"));
		Assert.StartsWith("03_Map", l[8]);
		Assert.Equal(2, Count(p.Log, "sound: Click"));
		Assert.Equal(2, Count(p.Log, "sound: Music_Level"));
	}

	// The second info button comes 5 s after the first, not while the first one's board holds the game.
	[Fact]
	public void DialogTutorialLiveInfoArrowsAndEndDialog() {
		Play p = Play.Run(ToLevel1 + "look;tap Dialog_Next;look;tap Dialog;tap Dialog_Skip;wait 1.5;look;tap TutorialNext;look;tap TutorialSkip;wait 2.5;look;tap LiveInfo1;wait 6;look;tap LiveResume;wait 6;look;" + CheatMenu + Win1HP + "wait 1.5;look;tap EndDialog_Next;tap EndDialog_Next;tap EndDialog_Skip;wait 1.5;look;");
		string[] l = Screens(p);
		Assert.True(Shows(l[0], "Dialog_Cloud1"));
		Assert.True(Shows(l[1], "Dialog_Cloud2"));
		Assert.False(Shows(l[1], "Dialog_Cloud1"));
		Assert.Contains("sound: Dialog_Voice1\n", p.Log);
		Assert.Contains("sound: Dialog_Voice3\n", p.Log);
		Assert.DoesNotContain("sound: Dialog_Voice4\n", p.Log);
		Assert.False(Shows(l[2], "Dialog_Commander"));
		Assert.True(Shows(l[2], "TutorialPage1"));
		Assert.True(Shows(l[2], "Arrow1"));
		Assert.False(Shows(l[2], "Arrow2"));
		Assert.True(Shows(l[3], "TutorialPage2"));
		Assert.False(Shows(l[4], "TutorialPage2"));
		Assert.True(Shows(l[4], "Arrow2"));
		Assert.True(Shows(l[5], "LiveBoard1_text"));
		Assert.True(Shows(l[5], "LiveResume_sprite"));
		Assert.False(Shows(l[5], "LiveInfo2_sprite"));
		Assert.False(Shows(l[6], "LiveBoard1_text"));
		Assert.True(Shows(l[6], "LiveInfo2_sprite"));
		Assert.True(Shows(l[7], "Arrow4"));
		Assert.True(Shows(l[7], "EndDialog_Cloud1"));
		Assert.False(Shows(l[7], "EndBoard"));
		Assert.False(Shows(l[8], "EndDialog_Commander"));
		Assert.True(Shows(l[8], "EndBoard"));
		Assert.True(Shows(l[8], "Chest1"));
		Assert.DoesNotContain("Exception", p.Log);

		// Both boards at once, then resume: the game runs again; a click on the shrunk first button opens nothing.
		p = Play.Run(ToLevel1 + PastTutorial + "wait 9;tap LiveInfo1;tap LiveInfo2;wait 0.5;look;tap LiveResume;wait 1.5;click 83 484;tap CallWave;wait 4;look;");
		l = Screens(p);
		Assert.True(Shows(l[0], "LiveBoard2_text"));
		Assert.False(Shows(l[1], "LiveBoard1_text"));
		Assert.True(Shows(l[1], "Goblin_anim"));
	}

	[Fact]
	public void CheatMenuOpensAddsMoneyAndCloses() {
		Play p = Play.Run(ToLevel1 + "tap Dialog_Skip;wait 1.5;" + CheatMenu + "look;" + Money + "look;" + CheatMenu + "look;");
		string[] l = Screens(p);
		foreach(string b in new[] { "Cheat menu", "przegrana", "Money + 1000", "Add HP + 5", "wygrana 1 hp" }) {
			Assert.Contains("button \"" + b + "\"", l[0]);
		}
		Assert.EndsWith("\"250\"", Line(l[0], "Money"));
		Assert.EndsWith("\"1250\"", Line(l[1], "Money"));
		Assert.Contains("button \"Cheat menu\"", l[2]);
		Assert.DoesNotContain("button \"przegrana\"", l[2]);
	}

	[Fact]
	public void DecorationsSwapSpritesAndPlayLate() {
		Play p = Play.Run("wait 1;tap clicker;wait 1;tap clicker;wait 2;tap click;wait 1;tap Profile1;wait 4.5;tap IntroBackground;wait 0.2;look;wait 1.2;look;");
		string[] l = Screens(p);
		Assert.Contains("sound: intro_thunder", p.Log);
		Assert.EndsWith("sprite Smoke_1", Line(l[0], "Smoke_sprite"));
		Assert.EndsWith("sprite Smoke_2", Line(l[1], "Smoke_sprite"));
	}

	[Fact]
	public void EnemyTappedRaisesItsInfoPanel() {
		Play p = Play.Run(ToLevel1 + "tap Dialog_Skip;wait 1.5;tap CallWave;wait 4;look;tap Goblin(Clone);wait 1.6;look;wait 3.5;look;");
		string[] l = Screens(p);
		Assert.False(Shows(l[0], "EnemyInfo_Goblin_name"));
		Assert.Contains("\"Goblin\"", Line(l[1], "EnemyInfo_Goblin_name"));
		Assert.False(Shows(l[2], "EnemyInfo_Goblin_name"));
	}

	// At double speed the horn's 25 s cooldown passes in 12.5 s, none of it while paused.
	[Fact]
	public void PauseFreezesAndKeepsTheSpeed() {
		Play p = Play.Run(ToLevel1 + PastTutorial + "tap Speed;tap S_Horn;tap Pause;wait 15;tap Resume;wait 12;look;wait 1;look;");
		string[] l = Screens(p);
		Assert.EndsWith("sprite play", Line(l[1], "Speed_sprite"));
		Assert.False(Shows(l[0], "S_Horn_sprite"));
		Assert.True(Shows(l[1], "S_Horn_sprite"));
	}

	// A lost level shows the defeat at once, without the end dialog.
	[Fact]
	public void CheatLoseEndsTheLevelLost() {
		Play p = Play.Run(ToLevel1 + "tap Dialog_Skip;wait 1.5;" + CheatMenu + Lose + "wait 0.5;look;");
		string look = Screens(p)[0];
		Assert.True(Shows(look, "Defeat"));
		Assert.False(Shows(look, "Chest1"));
		Assert.False(Shows(look, "EndDialog_Cloud1"));
		Assert.Contains("skonczylem level z wynikiem :-1", p.Log);
		Assert.Contains("bFinished_0Profile1=0", p.Prefs);
	}

	// The win cheats set HP (1 or 30) and end the level: one star or three, after the end dialog.
	[Theory]
	[InlineData(Win1HP, 1)]
	[InlineData(WinMax, 3)]
	public void CheatWinsRateByTheirHP(string cheat, int stars) {
		Play p = Play.Run(ToLevel1 + "tap Dialog_Skip;wait 1.5;" + CheatMenu + cheat + "wait 1.5;tap EndDialog_Skip;wait 1.5;look;");
		string look = Screens(p)[0];
		Assert.True(Shows(look, "Chest" + stars));
		Assert.False(Shows(look, "Chest" + (stars + 1)));
		Assert.Contains("stars_0Profile1=" + stars, p.Prefs);
		Assert.Contains("bFinished_0Profile1=1", p.Prefs);
	}

	// HP +3 shows on the status bar when the first enemy gets through: above the level's 30.
	[Fact]
	public void CheatAddHPRaisesHP() {
		string steps = string.Concat(Enumerable.Repeat("wait 0.5;look;", 14));
		Play p = Play.Run(ToLevel1 + "tap Dialog_Skip;wait 1.5;" + CheatMenu + AddHP + CheatMenu + "tap Speed;tap CallWave;wait 11;" + steps);
		List<int> hp = Screens(p).Select(l => int.Parse(Line(l, "HP").Split('"')[1])).ToList();
		int first = hp.First(h => h != 30);
		Assert.InRange(first, 31, 32);
	}
}
