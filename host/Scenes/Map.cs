// The campaign map (03_Map: Intro, which instantiates the Map prefab after the intro), the skill shop in that
// prefab, and the encyclopedia (Encyklo).
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes {
	static GameObject mapPrefab;

	// The stones' places on the map, Level_1 to Level_12.
	static readonly float[] stoneX = { -7.5f, -4.5f, -1.5f, 1.5f, 4.5f, 7f, 4.5f, 1.5f, -1.5f, -4.5f, -7.5f, -5f };
	static readonly float[] stoneY = { -5f, -5.5f, -5f, -5.5f, -5f, -3f, -1f, -1.5f, -1f, -1.5f, 0.5f, 3f };

	static void Map() {
		Make.MainCamera(true);
		// The skills' description labels (CSkill.label): the data holds no engine objects.
		foreach(GameData.CSkill k in GameData.Instance().skills) {
			if(k.label == null) {
				k.label = Engine.CreatePrefab("SkillLabel");
				k.label.AddComponent<Renderer>();
				k.label.AddComponent<tk2dTextMesh>().text = k.name;
			}
		}
		Make.Obj("Intro", null, 0, 0).AddComponent<Intro>().gm = mapPrefab.transform;
	}

	static void MapPrefabs() {
		GameObject root = Engine.CreatePrefab("Map");
		mapPrefab = root;
		MapController mc = root.AddComponent<MapController>();
		GameObject map = Make.Obj("go_map", root, 0, 0);
		GameObject skills = Make.Obj("go_skills", root, -30, 0);
		mc.go_map = map;
		mc.go_skills = skills;
		mc.clipClick = Make.Clip("click", 0.2f);
		mc.clipStone = Make.Clip("stone", 0.3f);
		mc.clipsPath = new List<AudioClip> { Make.Clip("path_1", 0.1f), Make.Clip("path_2", 0.1f) };
		Make.Sprite("MapBg", map, 0, 0, "Map_Background");

		GameObject buttons = Make.Obj("MapButtons", map, 0, 0);
		buttons.tag = "MapButtons";
		mc.zone_ReturnMenu = Make.Zone("ReturnMenu", buttons, -9, 6.6f, 2, 1, "Button_Menu");
		mc.zone_Skills = Make.Zone("Skills", buttons, 5.5f, 6.6f, 2, 1, "Button_Skills");
		mc.zone_Ency = Make.Zone("Ency", buttons, 8.3f, 6.6f, 2, 1, "Button_Ency");
		mc.glowExit = Glow("GlowExit", mc.zone_ReturnMenu);
		mc.glowSkills = Glow("GlowSkills", mc.zone_Skills);
		mc.glowEncy = Glow("GlowEncy", mc.zone_Ency);

		// Each stone: a TouchZone with its medal; its path dots lead to the next stone.
		mc.mapPoints = new List<MapController.CMapPoint>();
		for(int i = 0; i < stoneX.Length; i++) {
			MapController.CMapPoint p = new MapController.CMapPoint();
			p.name = "Level_" + (i + 1);
			tk2dSprite stone = Make.Sprite("Stone" + (i + 1), map, stoneX[i], stoneY[i], "Stone");
			Make.Box(stone.gameObject, 1.2f, 1.2f);
			stone.gameObject.AddComponent<TouchZone>();
			p.stone = stone.renderer;
			p.reward = Make.Sprite("Medal" + (i + 1), stone.gameObject, 0.5f, -0.5f, "R_Bronze");
			p.mapButtons = buttons;
			p.points = new List<Renderer>();
			for(int d = 1; i + 1 < stoneX.Length && d <= 4; d++) {
				float x = Mathf.Lerp(stoneX[i], stoneX[i + 1], d / 5f), y = Mathf.Lerp(stoneY[i], stoneY[i + 1], d / 5f);
				p.points.Add(Make.Sprite("Dot" + (i + 1) + "_" + d, map, x, y, "PathDot").renderer);
			}
			mc.mapPoints.Add(p);
		}

		// The start marker by the first stone and the hint by the second.
		GameObject start = Make.Sprite("StartHere", map, -7.5f, -3.7f, "START_HERE").gameObject;
		start.AddComponent<MapLangChangeSprite>();
		start.AddComponent<DestroyStartHere>();
		Make.Sprite("NextHere", map, -4.5f, -4.2f, "NEXT_HERE").gameObject.AddComponent<DestroyStartHere2>();
		Make.Obj("Czity2", root, 0, 0).AddComponent<Czity2>();
		Make.Obj("NewLevels", root, 0, 0).AddComponent<NewLevels>();
		MapDecor(map);

		// The skill shop, left of the map until Skills slides both across.
		mc.zone_returnMap = Make.Zone("returnMap", skills, -8.5f, 6.6f, 2, 1, "Button_Map");
		SkillMenuController sm = Make.Obj("SkillMenu", skills, 0, 0).AddComponent<SkillMenuController>();
		mc.skillMenu = sm;
		sm.buttonReset = Make.Zone("Reset", skills, 8.5f, 6.6f, 2, 1, "Button_Reset");
		sm.skillPointsText = Make.Text("SkillPoints", skills, -4, 6.6f, "0");
		sm.curGold = Make.Obj("curGold", skills, -2, 6.6f).AddComponent<UILabel>();
		sm.highlighter = Make.Sprite("Highlighter", skills, 0, 100, "Highlight").transform;
		sm.deck = Make.Obj("Deck", skills, 0, 0).transform;
		SkillDeck(sm.deck.gameObject);

		// The bottom panel moves along its own back axis (3.85), so it is turned to make that the screen's
		// up; its content is turned back. It starts below the screen.
		GameObject pivot = Make.Obj("BottomPanel", skills, 0, -9.5f);
		pivot.transform.localRotation = Quaternion.Euler(90, 0, 0);
		GameObject panel = Make.Obj("PanelContent", pivot, 0, 0);
		panel.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		sm.bottomPanel = pivot.transform;
		Make.Sprite("PanelBg", panel, 0, 0, "Panel_Bottom");
		sm.bottomImage = Make.Sprite("BottomImage", panel, -8.5f, 0, "SkillIcon_0");
		sm.bottomText = Make.Text("BottomText", panel, -6.5f, 0.5f, "SKILL");
		sm.descriptionPosition = Make.Obj("Description", panel, -3.5f, 0).transform;
		sm.bottomCost = Make.Text("BottomCost", panel, 3.5f, 0, "0");
		sm.bottomSeal = Make.Sprite("BottomSeal", panel, 5, 0, "Seal").renderer;
		sm.buttonBuy = Make.Zone("Buy", panel, 7.5f, 0, 2.4f, 1, "Button_Buy");
		sm.buyText = Make.Text("BuyText", panel, 7.5f, 0, "BUY");
		sm.greyButtonBuy = Make.Sprite("GreyBuy", panel, 7.5f, 0, "Button_Grey").gameObject;
	}

	static GameObject Glow(string name, TouchZone zone) {
		GameObject g = Make.Sprite(name, zone.gameObject, 0, 0, "Glow").gameObject;
		g.active = false;
		return g;
	}

	// One button a skill of the data, a row a group of ten ids; each button's prevButton is the one before it.
	// The data is read into an inert GameData (the live one comes with the splash scene, after the prefabs).
	static void SkillDeck(GameObject deck) {
		GameData g = Engine.CreatePrefab("SkillData").AddComponent<GameData>();
		Data.FillGameData(g);
		int row = -1, col = 0, group = -1;
		SkillMenu_SkillController prev = null;
		foreach(GameData.CSkill k in g.skills) {
			if(k.id / 10 != group) {
				group = k.id / 10;
				row++;
				col = 0;
				prev = null;
			}
			TouchZone z = Make.Zone("Skill_" + k.id, deck, -6 + 2.4f * col++, 4.8f - 1.4f * row, 2, 1.2f, "SkillIcon_" + k.id);
			SkillMenu_SkillController b = z.gameObject.AddComponent<SkillMenu_SkillController>();
			b.skillID = k.id;
			b.zone = z;
			tk2dSprite seal = Make.Sprite("Seal_" + k.id, z.gameObject, 0.6f, -0.3f, "Seal");
			b.r_seal = seal.renderer;
			b.spriteID = seal.GetSpriteIdByName("SkillIcon_" + k.id);
			b.prevButton = prev;
			prev = b;
		}
	}

	// The map's decorations, each with the script that moves it.
	static void MapDecor(GameObject map) {
		GameObject mill = Make.Obj("Windmill", map, 6, 3);
		mill.AddComponent<RandomFrameAnimStart>();
		Make.Anim("Windmill_anim", mill, 0, 0).AddClip("Windmill", 8, true, "Windmill_1", "Windmill_2", "Windmill_3", "Windmill_4");
		AnimationChanger flag = Make.Obj("Flag", map, -6.5f, -3.7f).AddComponent<AnimationChanger>();
		flag.timer = 0.5f;
		flag.random = 0.5f;
		flag.animname = "Flag_Wave";
		tk2dAnimatedSprite flagAnim = Make.Anim("Flag_anim", flag.gameObject, 0, 0);
		flagAnim.AddClip("Flag_Idle", 4, true, "Flag_1");
		flagAnim.AddClip("Flag_Wave", 8, true, "Flag_1", "Flag_2", "Flag_3");
		SpriteChanger smoke = Make.Obj("Smoke", map, 3, 5).AddComponent<SpriteChanger>();
		smoke.timer = 1;
		smoke.spriteName = "Smoke_2";
		Make.Sprite("Smoke_sprite", smoke.gameObject, 0, 0, "Smoke_1");
		Animated("Birds", map, 0, 5.5f).AddComponent<AnimationSpeed>().animSpeed = 0.5f;
		Animated("Waves", map, 8.5f, -6.8f).AddComponent<AnimationSpeedI>().animSpeed = 2;
		Animated("Trees", map, -8.5f, 3.5f).AddComponent<AnimationStartRandomizer>();
		TweenPic sign = Make.Sprite("Sign", map, 0, 3.5f, "Sign").gameObject.AddComponent<TweenPic>();
		sign.time = 0.3f;
		sign.bRandom = true;
		sign.random = 0.5f;
	}

	// A sprite with an engine Animation of one looped clip, NAME_Move.
	static GameObject Animated(string name, GameObject parent, float x, float y) {
		GameObject o = Make.Sprite(name, parent, x, y, name).gameObject;
		AnimationClip c = new AnimationClip();
		c.name = name + "_Move";
		c.length = 2;
		c.wrapMode = WrapMode.Loop;
		Animation a = o.AddComponent<Animation>();
		a.clip = c;
		a.AddClip(c, c.name);
		return o;
	}

	// The encyclopedia: five tabs (four races, the towers), each showing its group of pages 25 units apart.
	static void Encyklo() {
		Make.MainCamera(true);
		GameObject o = Make.Obj("Encyklopedia", null, 0, 0);
		Encykopedia2 e = o.AddComponent<Encykopedia2>();
		LockEncyklo l = o.AddComponent<LockEncyklo>();
		e.clip_Click = Make.Clip("click", 0.2f);
		Make.Sprite("EncBg", o, 0, 0, "Enc_Background");
		string[] tabs = { "Orcs", "Bugs", "Undead", "Legion", "Towers" };
		TouchZone[] t = new TouchZone[5];
		GameObject[] g = new GameObject[5];
		for(int i = 0; i < 5; i++) {
			t[i] = Make.Zone("Tab_" + tabs[i], o, -8.5f, 5 - 1.6f * i, 2.4f, 1.2f, "Tab_" + tabs[i]);
			g[i] = Make.Obj(tabs[i] + "_Pages", null, 1.5f, i == 0 ? -0.5f : 49.5f);
			for(int p = 1; p <= (i < 4 ? 3 : 6); p++) {
				Make.Sprite(tabs[i] + "_Page" + p, g[i], 25 * (p - 1), 0, "Enc_" + tabs[i] + "_" + p);
			}
		}
		e._t1 = t[0];
		e._t2 = t[1];
		e._t3 = t[2];
		e._t4 = t[3];
		e._t5 = t[4];
		e.enemy1 = g[0];
		e.enemy2 = g[1];
		e.enemy3 = g[2];
		e.enemy4 = g[3];
		e.towers = g[4];
		e.BugsB = l.BugsB = t[1].gameObject;
		e.UndeadB = l.UndeadB = t[2].gameObject;
		e.Legion = l.Legion = t[3].gameObject;
		TouchZone barbarian = Make.Zone("Tab_Barbarian", o, -8.5f, -3, 2.4f, 1.2f, "Tab_Barbarian");
		l.Barbarian = barbarian.gameObject;
		o.AddComponent<Encyklopedia>()._t1 = barbarian;
		e._tNext = Make.Zone("EncNext", o, 8.5f, -6.6f, 2, 1, "Button_Next");
		e._tBack = Make.Zone("EncBack", o, 4.5f, -6.6f, 2, 1, "Button_Back");
		e._tExit = Make.Zone("EncExit", o, 8.5f, 6.6f, 2, 1, "Button_Exit");
	}
}
