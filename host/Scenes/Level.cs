// The level scenes (Level_1 to Level_12, LevelBonus_1 and 2) from one builder; index is the level's index in
// data/Levels.json (LevelController.id). Field: the path runs in from the left and out to the right, six
// sockets beside it; the status bar, pause and info at the top, the wave call button at the bottom left.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes {
	// About 38 units: in from the left, down, across, up and out to the right (off a 1366 wide screen).
	static readonly Vector3[] levelPath = {
		new Vector3(-14f, 3f, 0), new Vector3(-4f, 3f, 0), new Vector3(-4f, -2.5f, 0),
		new Vector3(3.5f, -2.5f, 0), new Vector3(3.5f, 2.5f, 0), new Vector3(14f, 2.5f, 0) };
	// Each 1.4 units from the path.
	static readonly Vector2[] levelSockets = {
		new Vector2(-8.5f, 1.6f), new Vector2(-5.4f, 0.5f), new Vector2(-2.6f, 0.5f),
		new Vector2(0f, -3.9f), new Vector2(2.1f, 0f), new Vector2(7f, 1.1f) };

	/// <summary>
	/// Builds one level for the index; the same index picks the Levels.json entry for the paths
	/// here and the waves below, and an index outside that list throws in Data.PathNames before the
	/// waves are read.
	/// </summary>
	static void Level(int index) {
		// The touch camera's TouchWrap leaves out the unit layer; UICamera is for the NGUI parts,
		// such as the InfoResume button.
		Make.MainCamera(true).gameObject.AddComponent<UICamera>();
		Make.Sprite("Background", null, 0, 0, "Level_bg");

		GameObject lo = Make.Obj("LevelController", null, 0, 0);
		// The music plays when the scene loads; LevelController restarts it on its flag.
		AudioSource music = Make.Audio(lo, "Music_Level", 120);
		// Make.Audio leaves playOnAwake off; the level turns it on, and the 120-second clip loops.
		// lc.clip_music is this same clip.
		music.playOnAwake = true;
		music.loop = true;
		LevelController lc = lo.AddComponent<LevelController>();
		lc.clip_music = music.clip;
		// The null clicker: the ground behind the whole field, within the skills' 100 units from the camera.
		GameObject ground = LevelAt(lo, "Ground", 0, 0, 3);
		// 28 by 16 covers the 20.48 by 15.36 units of a 1024x768 view, and also the 27.32 units of
		// a 1366-pixel-wide one.
		Make.Box(ground, 28, 16);
		ground.AddComponent<TouchZone>();
		lo.AddComponent<MoneyController>();

		// At y 7 the bar sits 0.68 below the top edge at 7.68; its three texts start empty.
		GameObject bar = Make.Obj("StatusBar", null, -7.2f, 7f);
		StatusBarController sb = bar.AddComponent<StatusBarController>();
		sb.tm_money = Make.Text("Money", bar, -2f, 0, "");
		Make.Sprite("Heart", bar, 0, 0, "Heart").gameObject.AddComponent<HeartAnim>();
		sb.tm_hp = Make.Text("HP", bar, 0.8f, 0, "");
		sb.tm_wave = Make.Text("Wave", bar, 2.6f, 0, "");

		// One iTweenPath per distinct pathID of the level's waves, in first-use order. Each copies
		// levelPath shifted 0.5 down per place, so the third name (i = 2) runs 1 unit below the
		// first.
		List<string> paths = Data.PathNames(index);
		for(int i = 0; i < paths.Count; i++) {
			iTweenPath p = Make.Obj(paths[i], null, 0, 0).AddComponent<iTweenPath>();
			p.pathName = paths[i];
			foreach(Vector3 n in levelPath) {
				p.nodes.Add(n + Vector3.down * 0.5f * i);
			}
		}
		// Each socket zone is 1.4 wide, the same 1.4 the sockets keep from the path.
		for(int i = 0; i < levelSockets.Length; i++) {
			Make.Zone("Socket" + (i + 1), null, levelSockets[i].x, levelSockets[i].y, 1.4f, 1.2f, "TowerSocket").gameObject.AddComponent<TowerSocketController>();
		}

		// The selector waits 1000 units to the left; its buttons are in the child Selector, which it scales.
		GameObject so = Make.Obj("SelectorController", null, -1000, 0);
		GameObject sel = Make.Obj("Selector", so, 0, 0);
		SelectorController sc = so.AddComponent<SelectorController>();
		// The five tower buttons stand on an arc about 2.5 units from the selector's centre: left,
		// two diagonals at (±1.8, 1.8), top, right.
		sc._bLeft = Make.Zone("BtnLeft", sel, -2.5f, 0, 1.6f, 1.6f, "Rangers_icon");
		sc._bLCenter = Make.Zone("BtnLCenter", sel, -1.8f, 1.8f, 1.6f, 1.6f, "Rifles_icon");
		sc._bCenter = Make.Zone("BtnCenter", sel, 0, 2.5f, 1.6f, 1.6f, "Cannon_icon");
		sc._bRCenter = Make.Zone("BtnRCenter", sel, 1.8f, 1.8f, 1.6f, 1.6f, "Flamers_icon");
		sc._bRight = Make.Zone("BtnRight", sel, 2.5f, 0, 1.6f, 1.6f, "Hammer_icon");
		sc.rangeView = Make.Sprite("RangeView", so, 0, 0, "Range_circle").gameObject;
		sc.clip_show = Make.Clip("Selector_Show", 0.3f);
		sc.clip_hide = Make.Clip("Selector_Hide", 0.3f);
		sc.clip_click = Make.Clip("Click", 0.2f);
		sc.clip_Sell = Make.Clip("Sell", 0.5f);
		sc.clips_Build = LevelSounds("Build");
		// Fifteen fields are set by name, act before kind: clips_UpdateRifle gets a one-clip list
		// named Update_Rifle. Each built name has to match a field of SelectorController.
		foreach(string kind in new[] { "Mortal", "Scout", "Fire", "Hammer", "Rifle" }) {
			foreach(string act in new[] { "Build", "Sell", "Update" }) {
				Make.Set(sc, "clips_" + act + kind, LevelSounds(act + "_" + kind));
			}
		}

		LevelInfoPanel();

		GameObject wo = Make.Obj("WaveController", null, 0, 0);
		WaveController wc = wo.AddComponent<WaveController>();
		// FillLevel sets lc.id, HP and startMoney and wc.waves from the same levelData entry the
		// paths came from.
		Data.FillLevel(index, lc, wc);
		wc.clip_attack = Make.Clip("Call_Wave", 1);
		TouchZone call = Make.Zone("CallWave", wo, -9f, -6.5f, 1.8f, 1.6f, "Button_CallWave_Active");
		// ButtonData holds the call button's parts: the zone's own sprite as dwarf, the arrow
		// renderer, and a 0.5-second pulse animation that does not play by itself.
		wc.button = new WaveController.ButtonData();
		wc.button.dwarf = call.GetComponentInChildren<tk2dSprite>();
		wc.button.arrow = Make.Sprite("CallWaveArrow", call.gameObject, 1f, 0.7f, "CallWave_Arrow").renderer;
		Animation anim = call.gameObject.AddComponent<Animation>();
		anim.playAutomatically = false;
		anim.clip = new AnimationClip();
		anim.clip.name = "CallWave_Pulse";
		anim.clip.length = 0.5f;
		wc.button.anim = anim;
		// TapBattlePos puts the hint at (-7.98, -17.26) in its parent: beside the call button.
		wc.firstCall = Make.Obj("FirstCall", wo, 1.1f, 11.4f);
		wc.firstCallTxt = Make.Sprite("TapToStart", wc.firstCall, 0, 0, "START_BATTLE 1").gameObject;
		wc.firstCallTxt.AddComponent<TapBattlePos>();

		LevelMenu();

		// A 28 by 1.5 strip at y 6.9 covers y 6.15 to 7.65, the band of the status bar, pause and
		// info buttons, at depth 2 behind them.
		GameObject dz = LevelAt(null, "DeselectZone", 0, 6.9f, 2);
		dz.tag = "DeselectZone";
		Make.Box(dz, 28, 1.5f);

		// Last, so lc already exists for the extras to set its endLevelDialog; index 0 also gets
		// Level_1's tutorial pieces.
		LevelExtras(index, lc);
	}

	static GameObject LevelAt(GameObject parent, string name, float x, float y, float z) {
		GameObject o = Make.Obj(name, parent, x, y);
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Each list holds a single one-second clip.
	/// </summary>
	static List<AudioClip> LevelSounds(string name) {
		return new List<AudioClip> { Make.Clip(name, 1) };
	}

	// The tower info scroll: name, damage, range and fire rate with their bars, the price plate.
	static void LevelInfoPanel() {
		// 1000 units up keeps the panel far outside the view.
		GameObject ip = Make.Obj("InfoPanel", null, 0, 1000);
		SelectorInfoPanel info = ip.AddComponent<SelectorInfoPanel>();
		info.scroll_body = Make.Sprite("ScrollBody", ip, 0, 0, "Scroll_body").transform;
		info.scroll_left = Make.Sprite("ScrollLeft", Make.Obj("ScrollLeftEnd", ip, -2.4f, 0), 0, 0, "Scroll_left").transform;
		info.scroll_right = Make.Sprite("ScrollRight", Make.Obj("ScrollRightEnd", ip, 2.4f, 0), 0, 0, "Scroll_right").transform;
		info._name = Make.Obj("TowerName", ip, 0, 1.2f).AddComponent<UILabel>();
		info._tmDam = Make.Text("Damage", ip, 0.6f, 0.5f, "");
		info._tmRan = Make.Text("Range", ip, 0.6f, 0, "");
		info._tmFire = Make.Text("FireRate", ip, 0.6f, -0.5f, "");
		info.moneyPlate = Make.Sprite("PricePlate", ip, 0, -2.2f, "Price_plate").transform;
		info._tmCost = Make.Text("Price", info.moneyPlate.gameObject, 0, 0, "");
		// Five colours from red through orange and yellow to green.
		info.colors = new[] { Color.red, new Color(1, 0.5f, 0, 1), Color.yellow, new Color(0.5f, 1, 0, 1), Color.green };
		GameObject[] bars = new GameObject[10];
		// Two rows of five bars 0.3 apart from x -1.8 to -0.6: prog1 to prog5 at y -1, the dam row
		// 0.3 lower.
		for(int i = 0; i < 5; i++) {
			bars[i] = Make.Sprite("Prog" + (i + 1), ip, -1.8f + 0.3f * i, -1f, "Prog_bar").gameObject;
			bars[i + 5] = Make.Sprite("ProgDam" + (i + 1), ip, -1.8f + 0.3f * i, -1.3f, "Prog_bar").gameObject;
		}
		info.prog1 = bars[0]; info.prog2 = bars[1]; info.prog3 = bars[2]; info.prog4 = bars[3]; info.prog5 = bars[4];
		info.prog1dam = bars[5]; info.prog2dam = bars[6]; info.prog3dam = bars[7]; info.prog4dam = bars[8]; info.prog5dam = bars[9];
		// The English names, picked by curLang; the other languages' fields stay empty.
		string[] keys = { "Ran", "URan", "Rif", "URif", "Mor", "UMor", "Flam", "UFlam", "Ham", "UHam" };
		string[] titles = { "Rangers", "Repeater", "Rifle Squad", "Sniper Squad", "Mortar", "Howitzer", "Forge", "Flamer", "Rune Smith", "Big Hammer" };
		// keys and titles pair by place: engURif gets Sniper Squad.
		for(int i = 0; i < keys.Length; i++) {
			Make.Set(info, "eng" + keys[i], titles[i]);
		}
	}

	// InGameMenuController (tag InGameMenu): pause and info buttons, the pause menu and end panel 20 units
	// above the view, the info panel (NGUI resume), the dims.
	static void LevelMenu() {
		// The tag InGameMenu marks this object; the pause and info zones sit at y 6.9 beside the
		// speed button at x 6.6.
		GameObject mo = Make.Obj("InGameMenu", null, 0, 0);
		mo.tag = "InGameMenu";
		InGameMenuController m = mo.AddComponent<InGameMenuController>();
		m.escTrue = true;
		m.clipClick = Make.Clip("Click", 0.2f);
		m.zone_Pause = Make.Zone("Pause", mo, 9.4f, 6.9f, 1.2f, 1.2f, "Button_Pause");
		m.zone_InfoTow = Make.Zone("Info", mo, 8f, 6.9f, 1.2f, 1.2f, "Button_Info");

		// Depths set what lies in front: dims at -20, info background -25, menu and info panels
		// -30, end panel -40, the nearest. The pause menu sits 20 up, outside the view's 7.68
		// half-height.
		m.dimPoly = LevelAt(mo, "DimPoly", 0, 0, -20);
		Make.Box(m.dimPoly, 28, 16);
		m.panelInGame = LevelAt(mo, "MenuPanel", 0, 20, -30);
		Make.Sprite("MenuBoard", m.panelInGame, 0, 0, "Menu_board");
		m.zone_Resume = Make.Zone("Resume", m.panelInGame, 0, 2.4f, 4, 1.2f, "Button_Resume");
		m.zone_Restart = Make.Zone("Restart", m.panelInGame, 0, 0.9f, 4, 1.2f, "Button_Restart");
		m.zone_Exit = Make.Zone("Exit", m.panelInGame, 0, -0.6f, 4, 1.2f, "Button_Exit");
		m.zone_SFX = Make.Zone("SFX", m.panelInGame, -1.2f, -2.2f, 1.2f, 1.2f, "Button_SFX");
		m.zone_Music = Make.Zone("Music", m.panelInGame, 1.2f, -2.2f, 1.2f, 1.2f, "Button_Music");

		// The tower info: opened by Info, closed by InfoResume through NGUI.
		m.dim = Make.Sprite("Dim", LevelAt(mo, "Dim_Info", 0, 0, -20), 0, 0, "Dim").gameObject;
		// Both dims carry a 28 by 16 box like the ground's, spanning the whole view.
		Make.Box(m.dim, 28, 16);
		m.tloTut = Make.Sprite("InfoBackground", LevelAt(mo, "Info_Back", 0, 0, -25), 0, 0, "Info_bg").gameObject;
		m.anchor = LevelAt(mo, "InfoAnchor", 0, 0, -30);
		m.towerInfoNguiPanel = Make.Obj("TowerInfo", m.anchor, 0, 0);
		// towerInfoNguiPanel1 and curGO hold the same object as towerInfoNguiPanel.
		m.towerInfoNguiPanel1 = m.towerInfoNguiPanel;
		m.curGO = m.towerInfoNguiPanel;
		m.towersInfo = Make.Sprite("TowersInfo", m.towerInfoNguiPanel, 0, 1, "Towers_info").gameObject;
		GameObject resume = Make.Obj("InfoResume", m.towerInfoNguiPanel, 0, -5);
		Make.Box(resume, 3, 1.2f);
		Make.Sprite("InfoResume_sprite", resume, 0, 0, "Button_Resume");
		// The button sends OnButtonInfoResumeGUI to the menu's object mo; InfoResume has no
		// TouchZone.
		UIButtonMessage msg = resume.AddComponent<UIButtonMessage>();
		msg.target = mo;
		msg.functionName = "OnButtonInfoResumeGUI";
		// InfoTowPanel waits 20 above the view like the pause menu; ExitYesNo, 40 above, gets no
		// children here.
		m.panelInfoTow = LevelAt(mo, "InfoTowPanel", 0, 20, -30);
		m.zone_InfoTowResume = Make.Zone("InfoTowResume", m.panelInfoTow, 0, -5, 3, 1.2f, "Button_Resume");
		m.panelExitYN = LevelAt(mo, "ExitYesNo", 0, 40, -30);

		GameObject eo = LevelAt(mo, "EndPanel", 0, 20, -40);
		m.panelEndGame = eo;
		EndGamePanel ep = eo.AddComponent<EndGamePanel>();
		ep.clipClick = m.clipClick;
		ep.clip_Win = Make.Clip("Win", 2);
		ep.clip_Loose = Make.Clip("Lose", 2);
		ep.panel = Make.Sprite("EndBoard", eo, 0, 0, "EndGame_board").gameObject;
		ep.win = Make.Obj("Win", eo, 0, 0);
		Make.Sprite("Victory", ep.win, 0, 3f, "Victory");
		ep.tresure = Make.Sprite("Treasure", ep.win, 0, 1.6f, "Treasure").gameObject;
		ep.chests = new Renderer[3];
		for(int i = 0; i < 3; i++) {
			// Three chests at x -1.5, 0 and 1.5.
			ep.chests[i] = Make.Sprite("Chest" + (i + 1), ep.win, -1.5f + 1.5f * i, 0.3f, "Chest").renderer;
		}
		ep.zone_Exit2 = Make.Zone("EndContinue", ep.win, 0, -1.6f, 4, 1.2f, "Button_Continue");
		ep.Continue = ep.zone_Exit2.gameObject;
		ep.loose = Make.Obj("Lose", eo, 0, 0);
		ep.defeat = Make.Sprite("Defeat", ep.loose, 0, 2f, "Defeat").renderer;
		ep.tryAgainLoos = Make.Sprite("TryAgainText", ep.loose, -2f, -2.4f, "Try_again").gameObject;
		ep.exitLoos = Make.Sprite("ExitText", ep.loose, 2f, -2.4f, "Exit_text").gameObject;
		// Restart and Exit hang from the end panel itself, outside both Win and Lose; only
		// Continue is under Win.
		ep.zone_Restart = Make.Zone("EndRestart", eo, -2f, -3.4f, 3, 1.2f, "Button_Restart");
		ep.tryAgain = ep.zone_Restart.gameObject;
		ep.zone_Exit = Make.Zone("EndExit", eo, 2f, -3.4f, 3, 1.2f, "Button_Exit");
		ep.Exit = ep.zone_Exit.gameObject;
	}
}
