// The in-battle extras played through the host: J13 battle skills, J14 pause and speed, J16 dialogs and
// tutorials, J18 cheats, J20 scene effects and an enemy's info panel; then the rules they rest on: the speed
// kept across pause and resume, each cheat's result, and in-process a skill's cooldown and the dialog's
// next and skip.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ExtrasTests {
	// Splash, menu, the first profile, the intro skipped, the map's first stone.
	const string ToLevel1 = "wait 1;tap clicker;wait 1;tap clicker;wait 2;tap click;wait 1;tap Profile1;wait 1;tap IntroBackground;wait 1;tap Stone1;wait 2;";
	const string PastTutorial = "tap Dialog_Skip;wait 1.5;tap TutorialSkip;wait 1;";
	// The cheat menu's buttons at 1366x768 (GUI rects from the bottom right corner).
	const string CheatMenu = "click 1316 80;", Lose = "click 1316 130;", Money = "click 1316 180;", AddHP = "click 1316 230;", WinMax = "click 1316 280;", Win1HP = "click 1316 330;";

	static bool Shows(string look, string name) {
		return Line(look, name) != null;
	}

	[Fact]
	public void J13_SkillsFireWhereTheGroundIsTapped() {
		Play p = Play.Run(ToLevel1 + PastTutorial + "tap Socket4;wait 0.5;tap BtnLeft;tap BtnLeft;wait 1;tap S_Art;click 900 300;wait 0.2;look;wait 2;tap S_Rune;click 500 300;tap S_Horn;wait 0.1;look;");
		string[] l = Screens(p);
		Assert.StartsWith("AimShot(Clone) 900,300", Line(l[0], "AimShot(Clone)"));
		Assert.False(Shows(l[0], "S_Art_sprite"));
		Assert.Contains("sound: S_Art_use", p.Log);
		Assert.Contains("sound: Mortar_hit", p.Log);
		Assert.StartsWith("Skill_Rune(Clone) 500,300", Line(l[1], "Skill_Rune(Clone)"));
		Assert.True(Shows(l[1], "BuffHorn(Clone)"));
		Assert.False(Shows(l[1], "S_Rune_sprite"));
		Assert.False(Shows(l[1], "S_Horn_sprite"));
	}

	[Fact]
	public void J14_PauseMenuAndSpeedButton() {
		Play p = Play.Run(ToLevel1 + PastTutorial + "tap Pause;wait 0.1;look;tap Resume;wait 0.5;look;key Escape;wait 0.1;look;key Escape;wait 0.5;tap Speed;look;tap Speed;look;");
		string[] l = Screens(p);
		Assert.True(Shows(l[0], "Resume_sprite"));
		Assert.False(Shows(l[1], "Resume_sprite"));
		Assert.True(Shows(l[2], "Resume_sprite"));
		Assert.EndsWith("sprite play", Line(l[3], "Speed_sprite"));
		Assert.False(Shows(l[3], "Resume_sprite"));
		Assert.EndsWith("sprite FF", Line(l[4], "Speed_sprite"));
	}

	[Fact]
	public void J16_DialogTutorialLiveInfoArrowsAndEndDialog() {
		Play p = Play.Run(ToLevel1 + "look;tap Dialog_Next;look;tap Dialog;tap Dialog_Skip;wait 1.5;look;tap TutorialNext;look;tap TutorialSkip;wait 2.5;look;tap LiveInfo1;wait 0.1;look;tap LiveResume;look;" + CheatMenu + Win1HP + "wait 1.5;look;tap EndDialog_Next;tap EndDialog_Next;wait 1.5;look;");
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
		Assert.True(Shows(l[3], "TutorialPage2"));
		Assert.False(Shows(l[4], "TutorialPage2"));
		Assert.True(Shows(l[4], "Arrow2"));
		Assert.True(Shows(l[5], "LiveBoard1_text"));
		Assert.True(Shows(l[5], "LiveResume_sprite"));
		Assert.False(Shows(l[6], "LiveBoard1_text"));
		Assert.True(Shows(l[7], "Arrow4"));
		Assert.True(Shows(l[7], "EndDialog_Cloud1"));
		Assert.False(Shows(l[7], "EndBoard"));
		Assert.False(Shows(l[8], "EndDialog_Commander"));
		Assert.True(Shows(l[8], "EndBoard"));
		Assert.True(Shows(l[8], "Chest1"));
	}

	[Fact]
	public void J18_CheatMenuOpensAddsMoneyAndCloses() {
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
	public void J20_DecorationsSwapSpritesAndPlayLate() {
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
		Assert.Contains("EnemyInfo_Goblin_name", l[1]);
		Assert.Contains("\"Goblin\"", Line(l[1], "EnemyInfo_Goblin_name"));
		Assert.False(Shows(l[2], "EnemyInfo_Goblin_name"));
	}

	// At double speed the horn's 25 s cooldown passes in 12.5 s, also after a pause and resume.
	[Fact]
	public void SpeedIsKeptAcrossPauseAndResume() {
		Play p = Play.Run(ToLevel1 + PastTutorial + "tap Speed;tap Pause;wait 1;tap Resume;wait 0.2;tap S_Horn;wait 12;look;wait 1;look;");
		string[] l = Screens(p);
		Assert.EndsWith("sprite play", Line(l[1], "Speed_sprite"));
		Assert.False(Shows(l[0], "S_Horn_sprite"));
		Assert.True(Shows(l[1], "S_Horn_sprite"));
	}

	[Fact]
	public void CheatLoseEndsTheLevelLost() {
		Play p = Play.Run(ToLevel1 + "tap Dialog_Skip;wait 1.5;" + CheatMenu + Lose + "wait 0.5;look;");
		string look = Screens(p)[0];
		Assert.True(Shows(look, "Defeat"));
		Assert.False(Shows(look, "Chest1"));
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

// The rules in-process: a skill's cooldown and return, the dialog's next and skip.
[Collection("engine")]
public class ExtrasRuleTests : IDisposable {
	readonly List<GameObject> made = new List<GameObject>();
	DialogController dialog;
	TouchZone zone, next, skip;
	int ready;

	public ExtrasRuleTests() {
		Time.timeScale = 1;
		Engine.Build(() => {
			if(SoundController.Instance() == null) {
				GameObject s = Keep("Sound");
				s.AddComponent<AudioSource>();
				s.AddComponent<SoundController>();
			}
			if(SkillController.Instance() == null) {
				Keep("SkillController").AddComponent<SkillController>();
			}
			if(GameObject.FindWithTag("InGameMenu") == null) {
				GameObject m = Keep("InGameMenu");
				m.tag = "InGameMenu";
				m.AddComponent<InGameMenuController>().enabled = false;
			}
		});
	}

	public void Dispose() {
		foreach(GameObject o in made) {
			UnityEngine.Object.DestroyImmediate(o);
		}
		TutorialLiveScript.isReady = false;
		ArrowOL.isArrowReady = false;
		LevelController.isMusicOnLevelPlaying = true;
	}

	GameObject Keep(string name) {
		GameObject o = new GameObject(name);
		made.Add(o);
		return o;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o;
	}

	static void Run(float seconds) {
		for(int i = Mathf.RoundToInt(seconds * 60); i > 0; i--) {
			Engine.Frame();
		}
	}

	[Fact]
	public void SkillHidesForItsCooldownAndComesBack() {
		TouchZone z = null;
		Engine.Build(() => {
			GameObject o = Keep("TestHorn");
			o.transform.position = new Vector3(0, 5, 0);
			z = o.AddComponent<TouchZone>();
			Skill_BattleHorn horn = o.AddComponent<Skill_BattleHorn>();
			horn.timer = 6;
			horn.glow = Child(o, "Glow");
		});
		Transform t = z.transform;
		Run(1.05f);
		Assert.Equal(0f, t.position.y, 3);
		z.onTouchEnd(z);
		Run(0.4f);
		Assert.Equal(5f, t.position.y, 3);
		// Hidden, a tap does nothing.
		z.onTouchEnd(z);
		Run(4.5f);
		Assert.Equal(5f, t.position.y, 3);
		// It drops back over the last second of its timer, then takes taps again.
		Run(1.2f);
		Assert.Equal(0f, t.position.y, 3);
		z.onTouchEnd(z);
		Run(0.4f);
		Assert.Equal(5f, t.position.y, 3);
	}

	void MakeDialog() {
		Engine.Build(() => {
			GameObject o = Keep("TestDialog");
			zone = o.AddComponent<TouchZone>();
			dialog = o.AddComponent<DialogController>();
			dialog.d_Commander = Child(o, "Commander");
			dialog.d_Officer = Child(o, "Officer");
			next = Child(o, "Next").AddComponent<TouchZone>();
			skip = Child(o, "Skip").AddComponent<TouchZone>();
			dialog.button_Next = next;
			dialog.button_Skip = skip;
			dialog.clouds = new List<Transform>();
			dialog.audios = new List<AudioClip>();
			for(int i = 0; i < 3; i++) {
				dialog.clouds.Add(Child(o, "Cloud" + i).transform);
				AudioClip c = new AudioClip();
				c.name = "Voice" + i;
				c.length = 2;
				dialog.audios.Add(c);
			}
		});
		dialog.onDialogReady += () => ready++;
	}

	// Which clouds are in place (the others wait 100 up).
	string Shown() {
		return string.Concat(dialog.clouds.Select(c => c.position.y == 0 ? "1" : "0"));
	}

	[Fact]
	public void DialogNextAndTapShowTheCloudsInTurnThenEnd() {
		MakeDialog();
		Run(1.3f);
		Assert.Equal("100", Shown());
		next.onTouchEnd(next);
		Assert.Equal("010", Shown());
		zone.onTouchEnd(zone);
		Assert.Equal("001", Shown());
		next.onTouchEnd(next);
		Assert.Equal("000", Shown());
		Assert.Equal(0, ready);
		Run(1.1f);
		Assert.Equal(1, ready);
		Assert.True(dialog == null);
		Assert.True(TutorialLiveScript.isReady && ArrowOL.isArrowReady);
	}

	[Fact]
	public void DialogSkipEndsAtOnce() {
		MakeDialog();
		Run(1.3f);
		skip.onTouchEnd(skip);
		Assert.Equal("000", Shown());
		Run(1.1f);
		Assert.Equal(1, ready);
		Assert.True(dialog == null);
	}
}
