// Played through the host: the map after the intro, the campaign map, the skill shop and the
// encyclopedia, and the rules they rest on (medals, hints, which stones load, buying, the reset, race tabs).
using System.Linq;
using Xunit;
using static Play;

/// <summary>
/// Each test runs one scripted session through Play.Run, then reads the screens from its look steps
/// in order, and where needed the saved prefs or the log.
/// </summary>
public class MapTests {
	[Fact]
	public void WhenTheKingEndsTheMapShowsItsContent() {
		// The waits carry the run past the title and the profile pick: the first look lands on the
		// intro king scene and the second, 7.5 s later, on the map.
		Play p = Play.Run("wait 10;tap click;wait 2;tap Profile1;wait 14;look;wait 7.5;look");
		string[] s = Screens(p);
		Assert.StartsWith("Intro_King", s[0]);
		Assert.StartsWith("03_Map", s[1]);
		Assert.Contains("sprite Stone", Line(s[1], "Stone1"));
		Assert.Contains("sprite START_HERE", Line(s[1], "StartHere"));
		// A fresh profile gets the start hint and no next-level hint.
		Assert.Null(Line(s[1], "NextHere"));
	}

	[Fact]
	public void TheMapShowsProgressThenGoesToTheMenuAndTheBonusLevels() {
		// The profile is in Polish with levels 1 and 2 marked complete and 3 and 1 stars, which
		// the screens show as gold and bronze medals; from the map, the clicks at 1316 280 and
		// 1316 230 lead to bonus levels 1 and 2.
		Play p = Play.Run("wait 10;tap click;wait 2;tap Profile1;wait 1;click 600 400;wait 0.05;look;wait 2;look;"
			+ "tap ReturnMenu;wait 1;look;tap click;wait 3;tap Play;wait 1;look;click 1316 280;wait 1;look;"
			+ "tap Pause;wait 0.5;tap Exit;wait 2;click 1316 230;wait 1;look", Profile("curLang=Polish\nLevel1ComProfile1=1\nLevel2ComProfile1=1\n", 3, 1));
		string[] s = Screens(p);
		// The path dots appear in order: the first path before the second.
		Assert.NotNull(Line(s[0], "Dot1_1"));
		Assert.Null(Line(s[0], "Dot2_1"));
		Assert.Contains("sprite R_Gold", Line(s[1], "Medal1"));
		Assert.Contains("sprite R_Bronze", Line(s[1], "Medal2"));
		Assert.NotNull(Line(s[1], "Dot2_4"));
		Assert.NotNull(Line(s[1], "Stone3"));
		// Two finished levels show stones up to 3 and none beyond.
		Assert.Null(Line(s[1], "Stone4"));
		// curLang=Polish swaps the start hint for its Polish sprite.
		Assert.Contains("sprite START_HERE_POL", Line(s[1], "StartHere"));
		Assert.Null(Line(s[1], "NextHere"));
		Assert.StartsWith("02_Menu", s[2]);
		Assert.StartsWith("03_Map", s[3]);
		Assert.StartsWith("LevelBonus_1", s[4]);
		Assert.StartsWith("LevelBonus_2", s[5]);
	}

	[Fact]
	public void ABoughtSkillIsSealedAndSaved() {
		// The profile's first visit to the map resets the skill it had.
		Play p = Play.Run(ToMap + "tap Skills;wait 1;look;tap Skill_0;wait 1;look;tap Buy;wait 0.2;look;tap returnMap;wait 1;look",
			Profile("isFirstRunProfile1=0\nskill_1Profile1=1\n", 3, 3));
		string[] s = Screens(p);
		// The skill screen replaces the map, so no stone is found on it.
		Assert.Null(Line(s[0], "Stone1"));
		// Two levels at 3 stars make 6 points, none spent once the held skill is reset, so no seal
		// shows for it.
		Assert.Contains("\"6\"", Line(s[0], "SkillPoints"));
		Assert.Null(Line(s[0], "Seal_1"));
		Assert.Contains("\"Rangers: Quick Hands\"", Line(s[1], "SkillLabel(Clone)"));
		Assert.Contains("\"1\"", Line(s[1], "BottomCost"));
		Assert.Contains("\"BUY\"", Line(s[1], "BuyText"));
		Assert.Null(Line(s[1], "BottomSeal"));
		// Quick Hands costs 1, so 6 drops to 5, and the saved chest key checked at the end holds
		// the same 5.
		Assert.Contains("\"5\"", Line(s[2], "SkillPoints"));
		Assert.Contains("\"5\"", Line(s[2], "curGold"));
		Assert.NotNull(Line(s[2], "Seal_0"));
		Assert.NotNull(Line(s[2], "BottomSeal"));
		Assert.Contains("\"---\"", Line(s[2], "BuyText"));
		Assert.NotNull(Line(s[3], "Stone1"));
		Assert.Null(Line(s[3], "Skill_0_sprite"));
		Assert.Contains("skill_0Profile1=1", p.Prefs);
		Assert.Contains("IloscKufrowProfile1=5", p.Prefs);
		Assert.Contains("skill_1Profile1=0", p.Prefs);
		// The first-run key goes from 0 to 1 alongside skill_1 saved as 0.
		Assert.Contains("isFirstRunProfile1=1", p.Prefs);
	}

	[Fact]
	public void TheEncyclopediaPagesATabWrappingAtTheEndsAndGoesBack() {
		// Six tower pages, then the first tab's three: it must wrap after three though the towers came first.
		string next5 = string.Concat(Enumerable.Repeat("tap EncNext;", 5));
		// From Towers page 1, five Next taps reach page 6 and a sixth wraps to page 1; on Orcs,
		// after Back, two Next taps reach page 3 and one more wraps to page 1.
		Play p = Play.Run(ToMap + "tap Ency;wait 0.5;look;tap Tab_Towers;" + next5 + "look;tap EncNext;look;"
			+ "tap Tab_Orcs;tap EncBack;look;tap EncNext;tap EncNext;look;tap EncNext;look;tap EncExit;wait 1;look", Profile("", 1));
		string[] s = Screens(p);
		Assert.StartsWith("Encyklo", s[0]);
		Assert.NotNull(Line(s[0], "Orcs_Page1"));
		Assert.NotNull(Line(s[1], "Towers_Page6"));
		Assert.Null(Line(s[1], "Orcs_Page1"));
		Assert.NotNull(Line(s[2], "Towers_Page1"));
		Assert.NotNull(Line(s[3], "Orcs_Page1"));
		Assert.NotNull(Line(s[4], "Orcs_Page3"));
		Assert.NotNull(Line(s[5], "Orcs_Page1"));
		Assert.StartsWith("03_Map", s[6]);
	}

	[Fact]
	public void MedalsFollowStarsAndHintsTheirFlags() {
		// The trailing numbers are read as stars per level, eleven in all: 1, 2 and 3 come out as
		// bronze, silver and gold.
		Play p = Play.Run(ToMap + "wait 1;look", Profile("Level1ComProfile1=1\nDestroyFlagComProfile1=1\n", 1, 2, 3, 1, 1, 1, 1, 1, 1, 1, 1));
		// Only the single look matters, so the last screen is taken.
		string map = Screens(p).Last();
		Assert.Contains("sprite R_Bronze", Line(map, "Medal1"));
		Assert.Contains("sprite R_Silver", Line(map, "Medal2"));
		Assert.Contains("sprite R_Gold", Line(map, "Medal3"));
		// The stone after the last finished level shows, without a medal.
		Assert.NotNull(Line(map, "Stone12"));
		Assert.Null(Line(map, "Medal12"));
		// With Level1Com and DestroyFlagCom set, the next-level hint replaces the start hint.
		Assert.NotNull(Line(map, "NextHere"));
		Assert.Null(Line(map, "StartHere"));
		Assert.DoesNotContain("Exception", p.Log);
	}

	[Fact]
	public void OnlyFinishedStonesAndTheNextOneLoadTheirLevel() {
		// With two levels finished, stone 4 leaves the map in place and stone 3, the next one,
		// loads Level_3.
		Play p = Play.Run(ToMap + "tap Stone4;wait 0.5;look;tap Stone3;wait 0.5;look", Profile("", 2, 2));
		string[] s = Screens(p);
		Assert.StartsWith("03_Map", s[0]);
		Assert.StartsWith("Level_3", s[1]);
	}

	[Fact]
	public void ABuyNeedsItsPrerequisiteAndThePoints() {
		// Four stars, skill 70 bought: three points.
		Play p = Play.Run(ToMap + "tap Skills;wait 1;tap Skill_72;wait 0.5;tap Buy;look;tap Skill_71;wait 0.5;tap Buy;look;tap Skill_72;tap Buy;look",
			Profile("skill_70Profile1=1\n", 3, 1));
		string[] s = Screens(p);
		// Skill 72 first: 71 is not bought yet, so the buy is refused and the 3 points stay.
		Assert.Contains("\"---\"", Line(s[0], "BuyText"));
		Assert.Contains("\"3\"", Line(s[0], "SkillPoints"));
		Assert.Null(Line(s[0], "Seal_72"));
		// Skill 71 takes 2 points: 3 down to 1.
		Assert.Contains("\"1\"", Line(s[1], "SkillPoints"));
		Assert.NotNull(Line(s[1], "Seal_71"));
		// Its prerequisite is sealed now, but 3 points are more than 1.
		Assert.Contains("\"BUY\"", Line(s[2], "BuyText"));
		Assert.Contains("\"1\"", Line(s[2], "SkillPoints"));
		Assert.Null(Line(s[2], "Seal_72"));
		Assert.Contains("skill_71Profile1=1", p.Prefs);
		Assert.Contains("skill_72Profile1=0", p.Prefs);
	}

	[Fact]
	public void ResetGivesEveryPointBackAndCheatChestsCount() {
		// Reset first brings 3 points back to 6; the click at 1316 130 then adds 3 more, read
		// after a second Reset as 9 and saved as the chest key.
		Play p = Play.Run(ToMap + "tap Skills;wait 1;look;tap Reset;wait 0.2;look;click 1316 130;tap Reset;wait 0.2;look",
			Profile("skill_0Profile1=1\nskill_1Profile1=1\n", 3, 3));
		string[] s = Screens(p);
		Assert.Contains("\"3\"", Line(s[0], "SkillPoints"));
		Assert.NotNull(Line(s[0], "Seal_1"));
		Assert.Contains("\"6\"", Line(s[1], "SkillPoints"));
		Assert.Null(Line(s[1], "Seal_0"));
		Assert.Null(Line(s[1], "Seal_1"));
		Assert.Contains("\"9\"", Line(s[2], "SkillPoints"));
		Assert.Contains("skill_1Profile1=0", p.Prefs);
		Assert.Contains("IloscKufrowProfile1=9", p.Prefs);
	}

	[Fact]
	public void ARaceTabShowsOnceItsUnlockKeyIsOne() {
		// The same steps run without and with BugsUnlockProfile1=1; only the second shows the Bugs
		// tab and its first page, and the Undead tab stays hidden in both.
		string steps = ToMap + "tap Ency;wait 0.5;tap Tab_Bugs;look";
		string locked = Screens(Play.Run(steps, Profile("", 1))).Last();
		Assert.Null(Line(locked, "Tab_Bugs_sprite"));
		Assert.Null(Line(locked, "Bugs_Page1"));
		string open = Screens(Play.Run(steps, Profile("BugsUnlockProfile1=1\n", 1))).Last();
		Assert.NotNull(Line(open, "Tab_Bugs_sprite"));
		Assert.NotNull(Line(open, "Bugs_Page1"));
		Assert.Null(Line(open, "Tab_Undead_sprite"));
	}
}
