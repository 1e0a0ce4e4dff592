// Waves, building, the tower menu and the level end played through the host from the map, and the rules
// they rest on: the sell refund with and without skill 2, the rating by the HP left, the unlock keys
// that a level's end sets.
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests {
	// Level_1's opening dialog and tutorial pages, skipped.
	const string SkipTalk = "wait 1;tap Dialog_Skip;wait 1;tap TutorialSkip;wait 1;";
	// The cheat menu's buttons at the bottom right: open it, then lose, +1000 money, win with 30 HP or 1 HP.
	const string Cheats = "click 1316 80;", Lose = "click 1316 130;wait 1;", Money = "click 1316 180;";
	const string WinFull = "click 1316 280;wait 1;", Win1 = "click 1316 330;wait 1;";

	// Taps a socket, then a selector button twice (the first shows, the second pays).
	static string Twice(string socket, string button) {
		return "tap " + socket + ";wait 0.3;tap " + button + ";wait 0.2;tap " + button + ";wait 0.3;";
	}

	[Fact]
	public void TheCallStartsTheWavesThatWalkThePathAndTakeHP() {
		Play p = Play.Run(ToMap + "tap Stone1;" + SkipTalk + "look;tap CallWave;wait 3;look;wait 40;look;tap Speed;wait 12;tap Pause;wait 0.1;tap Exit;wait 1;look", Profile(""));
		string[] s = Screens(p);
		Assert.Contains("\"0/4\"", Line(s[0], "Wave"));
		Assert.Contains("\"250\"", Line(s[0], "Money"));
		Assert.NotNull(Line(s[0], "CallWave_sprite"));
		Assert.NotNull(Line(s[0], "TapMe"));
		// Wave 1: five goblins, one every 2 s; the call took the hint away.
		Assert.Contains("\"1/4\"", Line(s[1], "Wave"));
		Assert.Equal(2, s[1].Split('\n').Count(l => l.StartsWith("Goblin_anim ")));
		Assert.Null(Line(s[1], "TapMe"));
		Assert.Null(Line(s[1], "CallWave_sprite"));
		// Waves 2 and 3 came by themselves 5 s after the one before; the goblins at the path's end took HP.
		Assert.Contains("\"3/4\"", Line(s[2], "Wave"));
		Assert.DoesNotContain("\"30\"", Line(s[2], "HP"));
		// Left after the last wave's call with enemies on the field: the map, and nothing thrown.
		Assert.Contains("Can call false", p.Log);
		Assert.StartsWith("03_Map", s[3]);
		Assert.DoesNotContain("Exception", p.Log);
	}

	[Fact]
	public void ASocketOpensTheSelectorAndASecondTapBuilds() {
		Play p = Play.Run(ToMap + "tap Stone2;wait 1;tap Socket2;wait 0.3;look;tap BtnLeft;wait 0.3;look;tap BtnLeft;wait 0.3;look;"
			+ Twice("Socket3", "BtnCenter") + "tap Socket4;wait 0.3;look;tap Ground;wait 0.3;look", Profile("", 1));
		string[] s = Screens(p);
		Assert.Contains("Rangers_icon", Line(s[0], "BtnLeft_sprite"));
		Assert.Contains("Rifles_icon", Line(s[0], "BtnLCenter_sprite"));
		Assert.Contains("Cannon_icon", Line(s[0], "BtnCenter_sprite"));
		Assert.Contains("Flamers_icon", Line(s[0], "BtnRCenter_sprite"));
		Assert.Contains("Hammer_icon", Line(s[0], "BtnRight_sprite"));
		// The first tap: the ok icon, the info scroll with the tower's name (English by default) and the
		// price, the range circle; nothing paid yet.
		Assert.Contains("icon_ok", Line(s[1], "BtnLeft_sprite"));
		Assert.Contains("\"Rangers\"", Line(s[1], "TowerName"));
		Assert.Contains("\"70\"", Line(s[1], "Price"));
		Assert.NotNull(Line(s[1], "RangeView"));
		Assert.Contains("\"270\"", Line(s[1], "Money"));
		// The second tap pays and builds; the selector closes.
		Assert.Contains("\"200\"", Line(s[2], "Money"));
		Assert.Null(Line(s[2], "Socket2_sprite"));
		Assert.Contains("Rangers_level1_front", Line(s[2], "Scout_front"));
		Assert.Null(Line(s[2], "BtnLeft_sprite"));
		// 90 left after the mortar: the forge, the mortar and the hammer are greyed.
		Assert.Contains("Rangers_icon", Line(s[3], "BtnLeft_sprite"));
		Assert.Contains("Rifles_icon", Line(s[3], "BtnLCenter_sprite"));
		Assert.Contains("Cannon_icon_des", Line(s[3], "BtnCenter_sprite"));
		Assert.Contains("Flamers_icon_des", Line(s[3], "BtnRCenter_sprite"));
		Assert.Contains("Hammer_icon_des", Line(s[3], "BtnRight_sprite"));
		Assert.Null(Line(s[4], "BtnLeft_sprite"));
	}

	[Fact]
	public void EachBaseTowerUpgradesTwiceEvolvesAndSells() {
		string up = "", bases = "Socket1 BtnLeft,Socket2 BtnLCenter,Socket3 BtnCenter,Socket4 BtnRCenter,Socket5 BtnRight";
		foreach(string b in bases.Split(',')) {
			string[] w = b.Split(' ');
			up += Twice(w[0], w[1]) + Twice(w[0], "BtnRight") + Twice(w[0], "BtnRight") + Twice(w[0], "BtnRight");
		}
		Play p = Play.Run(ToMap + "tap Stone2;wait 1;" + Cheats + Money + Money + Money + Cheats + up
			+ "look;tap Socket1;wait 0.3;tap BtnLeft;wait 0.2;look;tap BtnLeft;wait 0.3;look", Profile("", 1));
		string[] s = Screens(p);
		// 3270 less the five chains: base, upgrade, master and the evolved tower's cost.
		Assert.Contains("\"850\"", Line(s[0], "Money"));
		foreach(string evolved in new[] { "Streamer_body", "Sniper_front", "Repeater_back", "Flamer_front", "HammerBig_front" }) {
			Assert.NotNull(Line(s[0], evolved));
		}
		// Selling the repeater: first its refund shows, then 75% of 150 + 70 + 60 + 90 is paid.
		Assert.Contains("\"Repeater\"", Line(s[1], "TowerName"));
		Assert.Contains("\"277\"", Line(s[1], "Price"));
		Assert.Contains("\"1127\"", Line(s[2], "Money"));
		Assert.Null(Line(s[2], "Streamer_body"));
		Assert.NotNull(Line(s[2], "Socket1_sprite"));
	}

	[Fact]
	public void TheLevelEndsWithItsRatingPanelAndSave() {
		// Level_1 won for real (a restart mid-wave first); the closing dialog, then the panel; exit to the map.
		string build = "tap Speed;" + Twice("Socket2", "BtnLeft") + Twice("Socket3", "BtnLeft") + Twice("Socket1", "BtnLeft") + "tap CallWave;";
		Play p = Play.Run(ToMap + "tap Stone1;" + SkipTalk + build + "wait 5;tap Pause;wait 0.1;tap Restart;wait 1;" + SkipTalk + build
			+ "wait 60;tap EndDialog_Skip;wait 1;look;tap EndExit;wait 1;look", Profile(""));
		string[] s = Screens(p);
		Assert.Contains("\"4/4\"", Line(s[0], "Wave"));
		Assert.NotNull(Line(s[0], "Victory"));
		Assert.NotNull(Line(s[0], "Chest1"));
		Assert.Null(Line(s[0], "Defeat"));
		Assert.StartsWith("03_Map", s[1]);
		string stars = p.Prefs.Split('\n').First(l => l.StartsWith("stars_0Profile1=")).Substring(16);
		Assert.Contains(new[] { "", "R_Bronze", "R_Silver", "R_Gold" }[int.Parse(stars)], Line(s[1], "Medal1"));
		Assert.Contains("bFinished_0Profile1=1", p.Prefs);
		Assert.Contains("IloscKufrowProfile1=" + stars, p.Prefs);
		Assert.Contains("DestroyFlagComProfile1=1", p.Prefs);
		Assert.Contains("Level1ComProfile1=1", p.Prefs);

		// Level_2, once won with 2 stars: lost (no chests), restarted, won with 1 HP (one chest); the best stars stay.
		p = Play.Run(ToMap + "tap Stone2;wait 1;" + Cheats + Lose + "look;tap EndRestart;wait 1;look;" + Win1 + "look;tap EndExit;wait 1;look", Profile("", 1, 2));
		s = Screens(p);
		Assert.NotNull(Line(s[0], "Defeat"));
		Assert.Null(Line(s[0], "Chest1"));
		Assert.StartsWith("Level_2", s[1]);
		Assert.Null(Line(s[1], "Defeat"));
		Assert.NotNull(Line(s[2], "Chest1"));
		Assert.Null(Line(s[2], "Chest2"));
		Assert.Contains("R_Silver", Line(s[3], "Medal2"));
		Assert.Contains("stars_1Profile1=2", p.Prefs);
		Assert.Contains("achievement 2 30%", p.Log);

		// Level_12 won opens the victory screen.
		p = Play.Run(ToMap + "tap Stone12;wait 1;" + Cheats + WinFull + "look", Profile("", Enumerable.Repeat(1, 11).ToArray()));
		Assert.StartsWith("VictoryScreen", Screens(p)[0]);
		Assert.Contains("stars_11Profile1=3", p.Prefs);
		Assert.Contains("achievement 12 100%", p.Log);
	}

	[Fact]
	public void SellingAScoutPaysThreeQuartersAndTenPercentLessWithSkill2() {
		string steps = ToMap + "tap Stone2;wait 1;" + Twice("Socket2", "BtnLeft") + "look;tap Socket2;wait 0.3;tap BtnLeft;wait 0.2;look;tap BtnLeft;wait 0.3;look";
		string[] plain = Screens(Play.Run(steps, Profile("", 1)));
		Assert.Contains("\"200\"", Line(plain[0], "Money"));
		Assert.Contains("\"52\"", Line(plain[1], "Price"));
		Assert.Contains("\"252\"", Line(plain[2], "Money"));
		// Skill 2 takes 10% off the scout (63) and off its refund (47), which the preview shows.
		string[] skill = Screens(Play.Run(steps, Profile("skill_2Profile1=1\n", 1)));
		Assert.Contains("\"207\"", Line(skill[0], "Money"));
		Assert.Contains("\"47\"", Line(skill[1], "Price"));
		Assert.Contains("\"254\"", Line(skill[2], "Money"));
	}

	[Fact]
	public void ALevelsEndSetsItsUnlockKeysWonOrLost() {
		Play p = Play.Run(ToMap + "tap Stone4;wait 1;" + Cheats + Lose + "wait 3;tap EndExit;wait 2;tap Stone1;wait 1;" + Lose + "quit", Profile("", 1, 1, 1));
		Assert.Contains("BugsUnlockProfile1=1", p.Prefs);
		Assert.Contains("bFinished_3Profile1=0", p.Prefs);
		// Level_1 lost: not marked complete for the map's next-level hint.
		Assert.DoesNotContain("Level1Com", p.Prefs);
		p = Play.Run(ToMap + "tap Stone5;wait 1;" + Cheats + Win1 + "tap EndExit;wait 1;tap Stone8;wait 1;" + WinFull + "quit", Profile("", Enumerable.Repeat(1, 7).ToArray()));
		Assert.Contains("UndeadUnlockProfile1=1", p.Prefs);
		Assert.Contains("LegionUnlockProfile1=1", p.Prefs);
		Assert.Contains("Level_8Profile1=1", p.Prefs);
		Assert.DoesNotContain("BarbarianUnlock", p.Prefs);
	}
}

[Collection("engine")]
public class LevelRatingTests {
	[Fact]
	public void TheRatingFollowsTheHPLeft() {
		GameObject g = new GameObject("Rating");
		g.active = false;
		LevelController lc = g.AddComponent<LevelController>();
		MethodInfo rate = typeof(LevelController).GetMethod("GetResult", BindingFlags.Instance | BindingFlags.NonPublic);
		int[] hp = { 0, 15, 16, 26 }, stars = { -1, 1, 2, 3 };
		for(int i = 0; i < hp.Length; i++) {
			lc.HP = hp[i];
			Assert.Equal(stars[i], (int)rate.Invoke(lc, null));
		}
		Object.Destroy(g);
	}
}
