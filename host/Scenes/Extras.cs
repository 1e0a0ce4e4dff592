// The in-battle extras. On the splash: the cheat menu and the enemy info panels, both kept across scenes.
// In the level scenes: the battle skills and their controller, the speed button; Level_1 adds the opening
// dialog, the tutorial pages, the live tutorial, the arrows, the tap hint and the end-level dialog.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes {
	static GameObject extraAimShot;

	static partial void SplashExtras() {
		Make.Obj("Czity", null, 0, 0).AddComponent<Czity>();

		// One panel an enemy, 3.5 units below the view's bottom edge; NameOfEnemy raises it 3.5 into view.
		GameObject no = ExtraAt(null, "NameOfEnemy", 0, 0, -35);
		NameOfEnemy names = no.AddComponent<NameOfEnemy>();
		GameData data = Engine.CreatePrefab("EnemyNames").AddComponent<GameData>();
		Data.FillGameData(data);
		foreach(GameData.EnemyData e in data.enemyData) {
			GameObject panel = Make.Sprite("EnemyInfo_" + e.prefab, no, 0, -9.6f, "Enemy_info_panel").gameObject;
			Make.Sprite("EnemyInfo_" + e.prefab + "_img", panel, -2f, 0, e.img_name);
			Make.Text("EnemyInfo_" + e.prefab + "_name", panel, 1f, 0.3f, e.name);
			// The script's fields are the prefab names, but for the three goblins.
			string field = e.prefab == "Goblin" ? "goblin1" : e.prefab == "Goblin_Flyer" ? "goblinFly" : e.prefab == "Goblin_Racer" ? "goblinChase" : e.prefab;
			Make.Set(names, field, panel.transform);
		}
	}

	static partial void LevelExtras(int index, LevelController lc) {
		// The guns stand off the top left; their shells arc in from there.
		GameObject so = Make.Obj("SkillController", null, 0, 0);
		SkillController sc = so.AddComponent<SkillController>();
		sc.artillerySlot = Make.Obj("ArtillerySlot", so, -13f, 9f).transform;
		sc.shot = ExtraCursor("Cursor_Artillery");
		sc.slow = ExtraCursor("Cursor_Rune");
		ExtraSkill<Skill_AtrilleryStrike>("S_Art", -2.5f, 30, "Skill_Artillery").pointHit = ExtraAimShot();
		ExtraSkill<Skill_RuneSmash>("S_Rune", 0, 20, "Skill_Rune");
		ExtraSkill<Skill_BattleHorn>("S_Horn", 2.5f, 25, "Skill_Horn");

		TouchZone speed = Make.Zone("Speed", null, 6.6f, 6.9f, 1.2f, 1.2f, "FF");
		speed.transform.localPosition += Vector3.back * 5;
		speed.isScaleTrue = true;
		speed.gameObject.AddComponent<SpeedController>().sprite = speed.GetComponentInChildren<tk2dSprite>();

		if(index != 0) {
			return;
		}
		string[] opening = {
			"The goblins are coming down the road!",
			"Our sockets by the road are ready for towers, sir.",
			"Build towers and hold the road. Use the skills when it gets hot.",
			"Call the first wave when you are ready!" };
		DialogController dialog = ExtraDialog("Dialog", opening, true);
		ExtraTutorial(dialog);
		ExtraTutorialLive();

		ArrowOL arrows = Make.Obj("Arrows", null, 0, 0).AddComponent<ArrowOL>();
		arrows.arrows = new List<Transform>();
		Vector2[] at = { new Vector2(-7f, 5.6f), new Vector2(0f, -2.6f), new Vector2(0f, 5f), new Vector2(6.6f, 5.6f) };
		for(int i = 0; i < at.Length; i++) {
			GameObject a = Make.Sprite("Arrow" + (i + 1), null, at[i].x, at[i].y, "Tutorial_arrow").gameObject;
			a.AddComponent<DestroyArrow>();
			a.active = false;
			arrows.arrows.Add(a.transform);
		}

		// Above the wave call button.
		Make.Sprite("TapMe", null, -9f, -4.6f, "Tap_me").gameObject.AddComponent<Level1TapMe>();

		string[] closing = { "The road is safe. Well fought!", "The chests are yours, commander." };
		lc.endLevelDialog = ExtraDialog("EndDialog", closing, false);
	}

	// An object at a local position with its depth.
	static GameObject ExtraAt(GameObject parent, string name, float x, float y, float z) {
		GameObject o = Make.Obj(name, parent, x, y);
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static Texture2D ExtraCursor(string name) {
		Texture2D t = new Texture2D(100, 100);
		t.name = name;
		return t;
	}

	// A skill button in the top bar: it rests 6.6 up, and starts 5 above that, out of view, to drop in.
	static T ExtraSkill<T>(string name, float x, float timer, string sprite) where T : ISkill {
		TouchZone z = Make.Zone(name, null, x, 11.6f, 1.6f, 1.6f, sprite);
		z.transform.localPosition += Vector3.back * 5;
		T s = z.gameObject.AddComponent<T>();
		s.timer = timer;
		s.glow = Make.Sprite(name + "_glow", z.gameObject, 0, 0, "Skill_glow").gameObject;
		s.clip_use = Make.Clip(name + "_use", 1);
		s.clip_click = Make.Clip("Click", 0.2f);
		return s;
	}

	// The artillery's aim mark (not in Resources), made once.
	static GameObject ExtraAimShot() {
		if(extraAimShot == null) {
			extraAimShot = Engine.CreatePrefab("AimShot");
			extraAimShot.AddComponent<Renderer>();
			extraAimShot.AddComponent<tk2dSprite>().SetSprite("Aim_shot");
			extraAimShot.AddComponent<DestroyAimShot>();
		}
		return extraAimShot;
	}

	// A dialog in front of the field: its own collider takes a tap anywhere; the commander (with Skip) and the
	// officer (with Next) wait 5 below their places, the clouds 100 above theirs.
	static DialogController ExtraDialog(string name, string[] lines, bool automatic) {
		GameObject d = ExtraAt(null, name, 0, 0, -12);
		Make.Box(d, 28, 16);
		d.AddComponent<TouchZone>();
		d.AddComponent<DrawCollider>();
		DialogController dc = d.AddComponent<DialogController>();
		dc.bStartAutomatic = automatic;
		dc.d_Commander = Make.Sprite(name + "_Commander", d, -8f, -3.5f, "Dialog_commander").gameObject;
		dc.d_Officer = Make.Sprite(name + "_Officer", d, 8f, -3.5f, "Dialog_officer").gameObject;
		dc.button_Skip = ExtraButton(name + "_Skip", dc.d_Commander, 0, -2.8f, "SKIP");
		dc.button_Next = ExtraButton(name + "_Next", dc.d_Officer, 0, -2.8f, "NEXT");
		dc.clouds = new List<Transform>();
		dc.audios = new List<AudioClip>();
		for(int i = 0; i < lines.Length; i++) {
			bool commander = i % 2 == 0;
			GameObject c = Make.Sprite(name + "_Cloud" + (i + 1), d, commander ? -4f : 4f, 1f, commander ? "Cloud_left" : "Cloud_right").gameObject;
			Make.Text(name + "_Line" + (i + 1), c, 0, 0, lines[i]);
			dc.clouds.Add(c.transform);
			dc.audios.Add(Make.Clip(name + "_Voice" + (i + 1), 3));
		}
		return dc;
	}

	// A button that shows its word: a TouchZone with a collider, a sprite child and its own text, 2 nearer.
	static TouchZone ExtraButton(string name, GameObject parent, float x, float y, string word) {
		TouchZone z = Make.Zone(name, parent, x, y, 2.6f, 1f, "Button_" + word);
		z.transform.localPosition += Vector3.back * 2;
		z.gameObject.AddComponent<Renderer>();
		z.gameObject.AddComponent<tk2dTextMesh>().text = word;
		z.isScaleTrue = true;
		return z;
	}

	// The tutorial pages, shown when the dialog ends; Next turns into EXIT on the last page.
	static void ExtraTutorial(DialogController dialog) {
		GameObject to = ExtraAt(null, "Tutorial", 0, 0, -12);
		TutorialController tc = to.AddComponent<TutorialController>();
		tc.dial = dialog;
		string[] pages = {
			"Tap a socket beside the road to build a tower.",
			"Tap a tower to upgrade it or sell it.",
			"Tap a skill, then the ground, to use it.",
			"Enemies that reach the end of the road cost you hearts." };
		tc.pages = new List<Transform>();
		for(int i = 0; i < pages.Length; i++) {
			GameObject p = Make.Sprite("TutorialPage" + (i + 1), to, 0, 0, "Tutorial_" + (i + 1)).gameObject;
			Make.Text("TutorialText" + (i + 1), p, 0, -2f, pages[i]);
			tc.pages.Add(p.transform);
		}
		tc.button_Next = ExtraButton("TutorialNext", to, 4f, -4.5f, "NEXT");
		tc.button_Skip = ExtraButton("TutorialSkip", to, -4f, -4.5f, "SKIP");
	}

	// The live tutorial: two info buttons come in from the left; each opens its board and pauses until resume.
	static void ExtraTutorialLive() {
		TutorialLiveScript tl = Make.Obj("TutorialLive", null, 0, 0).AddComponent<TutorialLiveScript>();
		tl.I_Delay = 1;
		tl.II_Delay = 5;
		tl.click_clip = Make.Clip("Click", 0.2f);
		tl.info_Button = Make.Clip("Info_button", 0.5f);
		tl.button_info1 = Make.Zone("LiveInfo1", null, -15f, 5f, 1.2f, 1.2f, "Button_TutorialInfo");
		tl.button_info2 = Make.Zone("LiveInfo2", null, -15f, 2f, 1.2f, 1.2f, "Button_TutorialInfo");
		tl.Info1 = tl.button_info1.gameObject;
		tl.Info2 = tl.button_info2.gameObject;
		tl.Info1.transform.localPosition += Vector3.back * 10.5f;
		tl.Info2.transform.localPosition += Vector3.back * 10.5f;
		tl.plansza1 = ExtraBoard("LiveBoard1", "Towers shoot the enemies in their range. Upgrade them to shoot harder.");
		tl.plansza2 = ExtraBoard("LiveBoard2", "Artillery, runes and the horn help when the road is full.");
		tl.button_resume = Make.Zone("LiveResume", null, -40f, -5.9f, 3f, 1.2f, "Button_Resume");
		tl.button_resume.transform.localPosition += Vector3.back * 3;
		tl.button_resume.isScaleTrue = true;
		tl.resumeButtom = tl.button_resume.gameObject;
	}

	static GameObject ExtraBoard(string name, string text) {
		GameObject b = ExtraAt(null, name, -40f, 0, -5.5f);
		Make.Sprite(name + "_sprite", b, 0, 0, "Tutorial_board");
		Make.Text(name + "_text", b, 0, 0, text);
		return b;
	}
}
