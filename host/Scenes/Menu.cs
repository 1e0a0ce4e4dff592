// The menu side: the splash, the main menu with its profiles, the intro, the credits, the victory screen
// and the App prefab (AppController, made by a profile slot).
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes {
	// The App prefab: not in Resources; the profile slots instantiate it.
	static GameObject menuApp;

	static void MenuPrefabs() {
		menuApp = Engine.CreatePrefab("App");
		Data.FillApp(menuApp.AddComponent<AppController>());
		// The loader shows while a scene loads (SafeLoadLevel).
		Make.Sprite("Loader", menuApp, 0, 0, "loading");
	}

	// A button: a collider and its sprite on the same object.
	static GameObject MenuButton(string name, GameObject parent, float x, float y, float w, float h, string sprite) {
		GameObject o = Make.Sprite(name, parent, x, y, sprite).gameObject;
		Make.Box(o, w, h);
		return o;
	}

	static TouchZone MenuZone(string name, GameObject parent, float x, float y, float w, float h, string sprite) {
		return MenuButton(name, parent, x, y, w, h, sprite).AddComponent<TouchZone>();
	}

	// A panel in front of the menu, inactive until something opens it.
	static GameObject MenuPanel(string name, string sprite) {
		GameObject o = Make.Obj(name, null, 0, 0);
		o.transform.localPosition = new Vector3(0, 0, -5);
		Make.Sprite(name + "_back", o, 0, 0, sprite);
		o.active = false;
		return o;
	}

	static void Splash() {
		Make.MainCamera(true);
		Data.FillGameData(Make.Obj("GameData", null, 0, 0).AddComponent<GameData>());
		GameObject sound = Make.Obj("SoundController", null, 0, 0);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundController>();
		Make.Obj("SaveCaller", null, 0, 0).AddComponent<SaveCaller>();
		Make.Obj("DDOL", null, 0, 0).AddComponent<DDOL>();

		// Two splashes, faded in and out in turn; a tap anywhere moves on.
		List<SplashScreenController.Splash> splashes = new List<SplashScreenController.Splash>();
		for(int i = 1; i <= 2; i++) {
			tk2dSprite s = Make.Sprite("Splash" + i, null, 0, 0, "splash_" + i);
			s.color = new Color(1, 1, 1, 0);
			SplashScreenController.Splash entry = new SplashScreenController.Splash();
			entry.o = s.gameObject;
			entry.timer = 3f;
			splashes.Add(entry);
		}
		tk2dSprite glow = Make.Sprite("Splash2_glow", splashes[1].o, 0, -3, "splash_glow");
		glow.color = new Color(1, 1, 1, 0);
		ColorFader fader = glow.gameObject.AddComponent<ColorFader>();
		fader.timerOut = 4f;
		fader.timerIn = 5.5f;

		RenderQueueSetter queues = Make.Obj("RenderQueueSetter", null, 0, 0).AddComponent<RenderQueueSetter>();
		RenderQueueSetter.QueueGroup group = new RenderQueueSetter.QueueGroup();
		group.name = "Splashes";
		group.queue = 3100;
		group.materials = new Material[] { splashes[0].o.renderer.material, splashes[1].o.renderer.material };
		queues.queueGroups = new RenderQueueSetter.QueueGroup[] { group };

		GameObject clicker = Make.Obj("clicker", null, 0, 0);
		Make.Box(clicker, 30, 16);
		SplashScreenController splash = Make.Obj("SplashScreen", null, 0, 0).AddComponent<SplashScreenController>();
		splash.splashObjects = splashes;
		splash.clicker = clicker.AddComponent<TouchZone>();
		splash.enabled = false;
		GameObject def = Make.Obj("MenuDefSet", null, 0, 0);
		SplashScreenLoaderPC loader = def.AddComponent<SplashScreenLoaderPC>();
		loader.splashScreen = splash;
		def.AddComponent<MenuDefSet>().splashStart = loader;
		SplashExtras();
	}

	static void Menu() {
		Camera cam = Make.MainCamera(true);
		cam.gameObject.AddComponent<UICamera>();
		Make.Sprite("Background", null, 0, 0, "menu_background");
		MainMenuController mc = Make.Obj("MainMenu", null, 0, 0).AddComponent<MainMenuController>();
		mc.clip_Click = Make.Clip("menu_click", 0.2f);
		for(int i = 1; i <= 2; i++) {
			tk2dAnimatedSprite fire = Make.Anim("MenuFire" + i, null, i == 1 ? -9 : 9, -5);
			fire.AddClip("menu_fire", 10, true, "menu_fire_1", "menu_fire_2", "menu_fire_3", "menu_fire_4");
			fire.playAutomatically = true;
			if(i == 1) {
				mc.menufire1 = fire;
			} else {
				mc.menufire2 = fire;
			}
		}

		// The title: the logo slides in from above; a tap on it opens the menu.
		GameObject title = Make.Obj("TitlePanel", null, 0, 0);
		mc._tPanel = title.transform;
		mc.click = MenuZone("click", title, 0, 10, 10, 4, "menu_logo");
		Make.Text("TapToStart", mc.click.gameObject, 0, -3, "TAP TO START").gameObject.AddComponent<TapToStartAnim>();
		GameObject shine = Make.Sprite("LogoShine", mc.click.gameObject, 3.5f, 1.2f, "logo_shine").gameObject;
		// Sized in pixels, like an NGUI widget; AnimMainMenu pulses it to 30.
		shine.transform.localScale = new Vector3(26, 26, 1);
		shine.AddComponent<AnimMainMenu>();

		// The menu: three profile slots and the four buttons.
		GameObject menu = Make.Obj("MenuPanel", null, 0, 0);
		mc._tMenuPanel = menu.transform;
		ProfileGUI gui = Make.Obj("ProfileGUI", null, 0, 0).AddComponent<ProfileGUI>();
		gui.main = menu;
		for(int i = 1; i <= 3; i++) {
			float x = (i - 2) * 6.5f;
			GameObject slot = MenuButton("Profile" + i, menu, x, 2.5f, 5, 3, "profile_slot");
			ProfileController pc = slot.AddComponent<ProfileController>();
			pc.Profile1 = i == 1;
			pc.Profile2 = i == 2;
			pc.Profile3 = i == 3;
			pc.AppCont1 = menuApp;
			pc.AppCont2 = menuApp;
			pc.AppCont3 = menuApp;
			Make.Obj("Label" + i, slot, 0, 0.7f).AddComponent<UILabel>().text = "Empty";
			tk2dTextMesh count = Make.Text("Chests" + i, slot, 0, -0.8f, "");
			IleSkrzyn chests = count.gameObject.AddComponent<IleSkrzyn>();
			chests.isPro1 = i == 1;
			chests.isPro2 = i == 2;
			chests.isPro3 = i == 3;
			chests.s1 = count;
			chests.s2 = count;
			chests.s3 = count;

			// Its yes/no panel: Yes wipes the profile (ProfileGUI.ProDelN) and reloads, No closes it.
			GameObject panel = MenuPanel("DeletePanel" + i, "delete_panel");
			Make.Text("DeleteText" + i, panel, 0, 1.5f, "Delete profile " + i + "?");
			GameObject yes = MenuButton("Yes" + i, panel, -2, -1, 3, 1.4f, "button_yes");
			YesNo y = yes.AddComponent<YesNo>();
			y.yes = true;
			y.MenuYesNo = panel;
			UIButtonMessage msg = yes.AddComponent<UIButtonMessage>();
			msg.target = gui.gameObject;
			msg.functionName = "ProDel" + i;
			YesNo n = MenuButton("No" + i, panel, 2, -1, 3, 1.4f, "button_no").AddComponent<YesNo>();
			n.no = true;
			n.MenuYesNo = panel;
			if(i == 1) {
				gui.yesNo = panel;
			} else if(i == 2) {
				gui.yesNo2 = panel;
			} else {
				gui.yesNo3 = panel;
			}

			// The delete button, shown by its slot when the profile is started.
			GameObject del = MenuButton("Delete" + i, null, x, 4.6f, 1.2f, 0.9f, "button_delete");
			del.AddComponent<DeletePro>().MenuYesNo = panel;
			del.active = false;
			pc.delButton = del;
		}
		mc._tPlay = MenuZone("Play", menu, 0, -1.2f, 5, 1.4f, "button_play");
		mc._tOptions = MenuZone("Options", menu, 0, -2.9f, 5, 1.4f, "button_options");
		mc._tCredits = MenuZone("Credits", menu, 0, -4.6f, 5, 1.4f, "button_credits");
		mc._tExit = MenuZone("Exit", menu, 0, -6.3f, 5, 1.4f, "button_exit");
		mc.glowPlay = Make.Sprite("GlowPlay", null, 0, -1.2f, "button_glow").gameObject;
		mc.glowOptions = Make.Sprite("GlowOptions", null, 0, -2.9f, "button_glow").gameObject;
		mc.glowCredits = Make.Sprite("GlowCredits", null, 0, -4.6f, "button_glow").gameObject;
		mc.glowPlay.active = false;
		mc.glowOptions.active = false;
		mc.glowCredits.active = false;
		menu.active = false;

		// The quit panel: Escape shows and hides it; Yes quits, No sends it away.
		GameObject quit = MenuPanel("QuitPanel", "quit_panel");
		Make.Text("QuitText", quit, 0, 1.5f, "Quit the game?");
		mc._tYes = MenuZone("Yes", quit, -2, -1, 3, 1.4f, "button_yes");
		mc._tNo = MenuZone("No", quit, 2, -1, 3, 1.4f, "button_no");
		mc._tExitPanel = quit.transform;
		mc._QuitYesNo = quit;
		Make.Obj("MainMenuEsc", null, 0, 0).AddComponent<MainMenuEsc>()._QuitYesNo = quit;

		// The options panel; Back reloads the menu. Back stands clear of the menu's buttons, so a second
		// tap on Options does not land on it.
		GameObject options = MenuPanel("OptionsPanel", "options_panel");
		Make.Text("OptionsText", options, 0, 3, "OPTIONS");
		Make.Sprite("GameCenter", options, 0, 0.5f, "button_gamecenter").gameObject.AddComponent<GCButton>();
		MenuButton("Back", options, 6.5f, -2.5f, 4, 1.4f, "button_back").AddComponent<YesNo>().back = true;
		mc._tOptionsPanel = options.transform;

		Make.Obj("NoSoundMenu", null, 0, 0).AddComponent<NoSoundMenu>();
		Make.Obj("GCStart", null, 0, 0).AddComponent<GCStart>();
	}

	static void IntroOp() {
		Make.MainCamera(false);
		Make.Sprite("IntroBackground", null, 0, 0, "intro_background");
		GameObject main = Make.Obj("IntroMain", null, 0, 0);
		Make.Audio(main, "intro_narration", 12).playOnAwake = false;
		main.AddComponent<IntroMain>();

		// The dialogue lines, each shown for its time while the narration plays.
		IntroDialog dialog = Make.Obj("IntroDialog", null, 0, 0).AddComponent<IntroDialog>();
		dialog.Dial = new GameObject[4];
		dialog.time = new float[] { 3, 3, 3, 3 };
		for(int i = 0; i < 4; i++) {
			dialog.Dial[i] = Make.Text("IntroLine" + (i + 1), dialog.gameObject, 0, -5, "intro line " + (i + 1)).gameObject;
			dialog.Dial[i].active = false;
		}

		// Scene effects: a delayed animation with its sound, particles that start late.
		GameObject fx = Make.Sprite("IntroFx", null, -5, 2, "intro_fx").gameObject;
		Animation anim = fx.AddComponent<Animation>();
		anim.clip = new AnimationClip();
		anim.clip.name = "intro_fx";
		anim.clip.length = 2;
		anim.playAutomatically = false;
		Make.Audio(fx, "intro_thunder", 2).playOnAwake = false;
		fx.AddComponent<DelayedAnim>().delay = 4;
		GameObject sparks = Make.Obj("IntroSparks", null, 5, 2);
		Make.Obj("Sparks1", sparks, -1, 0).AddComponent<ParticleEmitter>();
		Make.Obj("Sparks2", sparks, 1, 0).AddComponent<ParticleEmitter>();
		DelayeedParticles particles = sparks.AddComponent<DelayeedParticles>();
		particles.timer = 2;
		particles.random = 1;
	}

	static void IntroKing() {
		Make.MainCamera(false);
		Make.Sprite("KingBackground", null, 0, 0, "king_background");
		GameObject king = Make.Sprite("King", null, 0, -1, "king").gameObject;
		Make.Audio(king, "king_speech", 6).playOnAwake = false;
		king.AddComponent<King>();
	}

	static void Credits() {
		// An NGUI-style camera (orthographic size 1) and root: one local unit is one pixel.
		Camera cam = Make.MainCamera(false);
		cam.orthographicSize = 1;
		cam.gameObject.AddComponent<UICamera>();
		GameObject root = Make.Obj("UI Root", null, 0, 0);
		Make.Sprite("CreditsBackground", null, 0, 0, "credits_background");

		// The roll rises until it is 1925 up; its last line then sits at the centre.
		GameObject roll = Make.Obj("Roll", root, 0, -300);
		roll.AddComponent<Credists>();
		string[] lines = { "CREDITS", "Game design", "Programming", "Art", "Animation", "Music and sound", "Testing", "Thanks for playing" };
		// Widgets are scaled to their size in pixels, as NGUI's are: labels to their font size.
		for(int i = 0; i < lines.Length; i++) {
			float y = i == lines.Length - 1 ? -1925 : -i * 250;
			GameObject line = Make.Obj("CreditsLine" + (i + 1), roll, 0, y);
			line.AddComponent<UILabel>().text = lines[i];
			line.transform.localScale = new Vector3(32, 32, 1);
		}
		GameObject back = MenuButton("Back", root, 380, -320, 1, 1, "button_back");
		back.transform.localScale = new Vector3(200, 80, 1);
		back.AddComponent<Credits>();
		// Scaled once its children are in place, so they keep their pixel positions.
		root.transform.localScale = new Vector3(1 / 384f, 1 / 384f, 1);
	}

	static void Victory() {
		// Laid out 40 units right, so the zoomed-out view does not reach the kept enemy info panels
		// waiting below the origin's view.
		Camera cam = Make.MainCamera(false);
		cam.transform.position += Vector3.right * 40;
		Make.Audio(cam.gameObject, "victory_music", 14).playOnAwake = false;
		cam.gameObject.AddComponent<FinalScreen>();
		Make.Sprite("VictoryBackground", null, 40, 0, "victory_background");
		Make.Text("VictoryText", null, 40, 4, "VICTORY");
		// Beyond the first view; the zoom out brings them in.
		Make.Sprite("VictoryCrowd", null, 40, -9, "victory_crowd");
		Make.Sprite("VictoryBanner", null, 40, 9, "victory_banner");
	}
}
