// The scenes and prefabs that the scripts name, built in code (the engine's scene files are not in the
// repository). Each part lives in its own file of this partial class.
using UnityEngine;

static partial class Scenes {
	public static void Register() {
		Engine.Build(Prefabs);
		Engine.RegisterScene("01_Splash", Splash);
		Engine.RegisterScene("02_Menu", Menu);
		Engine.RegisterScene("03_Map", Map);
		for(int i = 1; i <= 12; i++) {
			int index = i - 1;
			Engine.RegisterScene("Level_" + i, () => Level(index));
		}
		Engine.RegisterScene("LevelBonus_1", () => Level(12));
		Engine.RegisterScene("LevelBonus_2", () => Level(13));
		Engine.RegisterScene("Encyklo", Encyklo);
		Engine.RegisterScene("Intro_Op", IntroOp);
		Engine.RegisterScene("Intro_King", IntroKing);
		Engine.RegisterScene("04_Credits", Credits);
		Engine.RegisterScene("VictoryScreen", Victory);
	}

	// Filled by the in-battle extras: the kept cheat menu and enemy info on the splash, a level's skills,
	// speed, dialogs and tutorials.
	static partial void SplashExtras();
	static partial void LevelExtras(int index, LevelController lc);

	static void Prefabs() {
		MenuPrefabs();
		MapPrefabs();
		LevelPrefabs();
	}
}
