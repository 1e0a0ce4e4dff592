// The game's data (data/GameData.json, data/Levels.json) read into the scripts' serialized fields, as the
// engine reads a scene. Each call reads fresh objects, so no two components share a list or an entry.
// World scale: the camera's orthographicSize is 7.68, so 1 unit = 50 pixels of a 1024x768 screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

#pragma warning disable 0649

static class Data {
	// An enemy entry of GameData.json: GameData keeps type and prefab; the rest is its prefab's ICharacter.
	public class Enemy {
		public EEnemyType type;
		public string prefab;
		public float moveSpeed = 1.0f;
		public float health = 10.0f;
		public int moneyWorth = 1;
		public int lootingPower = 1;
		public bool bElite;
		public float size = 1.0f;
		public EMovementType moveType;
		public EResistValue physicalResist;
		public EResistValue magicalResist;
	}

	// A level of Levels.json, by its index (LevelController.id).
	public class Level {
		public string scene;
		public int HP = 15;
		public int startMoney = 500;
		public List<CWaveData.Wave> waves;
	}

	class GameFile {
		public List<GameData.EnemyData> enemyData;
		public List<GameData.CSkill> skills;
		public List<GameData.TowerStatData> towerData;
	}

	class EnemyFile {
		public List<Enemy> enemyData;
	}

	class LevelsFile {
		public List<CLevelFinish> levels;
		public List<Level> levelData;
	}

	static readonly JsonSerializerOptions options = MakeOptions();
	static string gameText, levelsText;

	static JsonSerializerOptions MakeOptions() {
		JsonSerializerOptions o = new JsonSerializerOptions();
		o.IncludeFields = true;
		o.Converters.Add(new JsonStringEnumConverter());
		DefaultJsonTypeInfoResolver r = new DefaultJsonTypeInfoResolver();
		r.Modifiers.Add(SkipEngineObjects);
		o.TypeInfoResolver = r;
		return o;
	}

	// References to engine objects (CSkill.label) belong to the scene, not to the data.
	static void SkipEngineObjects(JsonTypeInfo info) {
		if(info.Kind != JsonTypeInfoKind.Object) {
			return;
		}
		for(int i = info.Properties.Count - 1; i >= 0; i--) {
			if(typeof(UnityEngine.Object).IsAssignableFrom(info.Properties[i].PropertyType)) {
				info.Properties.RemoveAt(i);
			}
		}
	}

	static string Read(string file) {
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory + "data", file));
	}

	static T Game<T>() {
		if(gameText == null) {
			gameText = Read("GameData.json");
		}
		return JsonSerializer.Deserialize<T>(gameText, options);
	}

	static LevelsFile Levels() {
		if(levelsText == null) {
			levelsText = Read("Levels.json");
		}
		return JsonSerializer.Deserialize<LevelsFile>(levelsText, options);
	}

	// GameData's enemyData, skills and towerData.
	public static void FillGameData(GameData g) {
		GameFile f = Game<GameFile>();
		g.enemyData = f.enemyData;
		g.skills = f.skills;
		g.towerData = f.towerData;
	}

	// AppController's levels (name, id = build index), in map order.
	public static void FillApp(AppController a) {
		a.levels = Levels().levels;
	}

	// A level scene's LevelController (id, HP, startMoney) and WaveController (waves).
	public static void FillLevel(int index, LevelController lc, WaveController wc) {
		Level l = Levels().levelData[index];
		lc.id = index;
		lc.HP = l.HP;
		lc.startMoney = l.startMoney;
		wc.waves = l.waves;
	}

	// The path names a level's waves walk (each needs an iTweenPath of that pathName in the scene).
	public static List<string> PathNames(int index) {
		List<string> names = new List<string>();
		foreach(CWaveData.Wave w in Levels().levelData[index].waves) {
			foreach(CWaveData.SubWave s in w.subWaves) {
				if(!names.Contains(s.pathID)) {
					names.Add(s.pathID);
				}
			}
		}
		return names;
	}

	// The enemy prefab names (Resources path "Mobz/" + name), one per enemy type.
	public static List<string> EnemyPrefabs() {
		List<string> names = new List<string>();
		foreach(Enemy e in Game<EnemyFile>().enemyData) {
			names.Add(e.prefab);
		}
		return names;
	}

	// An enemy prefab's ICharacter: its name (the animation clips' prefix) and its stats.
	public static void FillEnemy(string prefab, ICharacter c) {
		foreach(Enemy e in Game<EnemyFile>().enemyData) {
			if(e.prefab == prefab) {
				c.characterName = e.prefab;
				c.moveSpeed = e.moveSpeed;
				c.health = e.health;
				c.moneyWorth = e.moneyWorth;
				c.lootingPower = e.lootingPower;
				c.bElite = e.bElite;
				c.size = e.size;
				c.moveType = e.moveType;
				c.physicalResist = e.physicalResist;
				c.magicalResist = e.magicalResist;
			}
		}
	}
}
