// Combat played through the host (a tower kills enemies and they pay their worth), then the rules it
// rests on, run in-process on the level's prefabs: targeting, splash falloff, resists, upgrades, skills
// and the special powers starting and ending.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class CombatTests : IDisposable {
	// A tower that only picks targets: the rules of ITower.GetTowerTarget without the tower's own Start.
	class ProbeTower : ITower {
		protected override void Awake() { }
		protected override void Start() { }
		protected override void Update() { }
		public string Pick(ETargetingMode mode, bool flyers) {
			targetingMode = mode;
			bCanTargetFlyers = flyers;
			target = null;
			internalData = new CTowerData();
			internalData.range = 3;
			Transform t = GetTowerTarget();
			return t == null ? null : t.name;
		}
	}

	readonly List<GameObject> made = new List<GameObject>();

	// The level's prefabs, GameData from data/, a sound player and a long straight path, made once.
	public CombatTests() {
		Time.timeScale = 1;
		if(Resources.Load("Towerz/Tower_Scout") == null) {
			Engine.Build(() => Host("Scenes", "LevelPrefabs"));
		}
		if(GameData.GetSkillByID(0) == null) {
			Engine.Build(() => Host("Data", "FillGameData", new GameObject("GameData").AddComponent<GameData>()));
		}
		if(SoundController.Instance() == null) {
			GameObject s = new GameObject("Sound");
			s.AddComponent<AudioSource>();
			s.AddComponent<SoundController>();
		}
		Engine.Build(() => {
			iTweenPath p = Keep(new GameObject("CombatPath")).AddComponent<iTweenPath>();
			p.pathName = "CombatPath";
			p.nodes = new List<Vector3> { new Vector3(-50, 0, 0), new Vector3(50, 0, 0) };
		});
	}

	public void Dispose() {
		foreach(GameData.CSkill s in Skills()) {
			s.bUnlocked = false;
		}
		foreach(GameObject o in made) {
			UnityEngine.Object.DestroyImmediate(o);
		}
	}

	static object Host(string type, string method, params object[] args) {
		return Assembly.Load("Host").GetType(type).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
	}

	static IEnumerable<GameData.CSkill> Skills() {
		foreach(int id in new[] { 0, 1, 2, 3, 10, 11, 12, 13, 20, 21, 22, 23, 24, 30, 32, 33, 41, 42, 43 }) {
			yield return GameData.GetSkillByID(id);
		}
	}

	GameObject Keep(GameObject o) {
		made.Add(o);
		return o;
	}

	static void Frames(int n) {
		for(int i = 0; i < n; i++) {
			Engine.Frame();
		}
	}

	// An enemy standing at (x, y), renamed; walking it follows the path instead.
	ICharacter Enemy(string prefab, string name, float x, float y, bool walks = false) {
		GameObject o = Keep(UnityEngine.Object.Instantiate(Resources.Load("Mobz/" + prefab)) as GameObject);
		o.name = name;
		o.transform.position = new Vector3(x, y, 0);
		ICharacter c = o.GetComponent<ICharacter>();
		c.enabled = walks;
		if(walks) {
			c.SetPath("CombatPath");
		}
		return c;
	}

	ITower Tower(string prefab) {
		GameObject o = Keep(UnityEngine.Object.Instantiate(Resources.Load("Towerz/" + prefab)) as GameObject);
		o.transform.position = new Vector3(0, 60, 0);
		Engine.Frame();
		return o.GetComponent<ITower>();
	}

	// The quoted text on the screen line of the object NAME.
	static string Text(string screen, string name) {
		foreach(string line in screen.Split('\n')) {
			if(line.StartsWith(name + " ")) {
				return line.Split('"')[1];
			}
		}
		return null;
	}

	[Fact]
	public void ATowerKillsEnemiesAndTheyPayTheirWorth() {
		Play p = Play.Run(Play.ToMap + "tap Stone3;wait 2;"
			+ "tap Socket3;wait 0.5;tap BtnLCenter;wait 0.3;tap BtnLCenter;wait 0.5;look;tap CallWave;wait 14;look", Play.Profile("", 3, 3));
		string[] s = p.Screen.Split("scene ");
		Assert.StartsWith("Level_3", s[1]);
		Assert.Equal("210", Text(s[1], "Money"));
		Assert.Contains("sprite Pillbox_level1_front", s[1]);
		Assert.Contains("sound: Bunker_attack", p.Log);
		// Level_3's first wave is goblins, each worth 6 on death.
		int money = int.Parse(Text(s[2], "Money"));
		Assert.True(money > 210 && (money - 210) % 6 == 0, "money " + money);
	}

	// Each mode: the probe at a new spot, a flyer found first, then walkers; an enemy beyond range is never picked.
	// Armoured and Resistant take the highest resist (the later on a tie), whatever is found before it.
	[Theory]
	[InlineData(ETargetingMode.None, "Goblin_Flyer", "Goblin,Troll", "Flyer", "Goblin")]
	[InlineData(ETargetingMode.EliteHunter, "Goblin_Flyer", "Goblin,Troll,Goblin_Racer", "Troll", "Troll")]
	[InlineData(ETargetingMode.Armoured, "Spectre", "Goblin,Scorpion", "Scorpion", "Scorpion")]
	[InlineData(ETargetingMode.Resistant, "Vampire_Bat", "Goblin,Zombie", "Flyer", "Zombie")]
	public void TowersPickTargetsByTheirModeAndFlyersOnlyWhereAllowed(ETargetingMode mode, string flyer, string walkers, string withFlyers, string withoutFlyers) {
		ProbeTower t = Keep(new GameObject("Probe")).AddComponent<ProbeTower>();
		t.transform.position = new Vector3(0, -20, 0);
		Enemy("Goblin", "Far", 0, -26);
		Assert.Null(t.Pick(mode, true));
		Enemy(flyer, "Flyer", 1, -20);
		string[] w = walkers.Split(',');
		for(int i = 0; i < w.Length; i++) {
			Enemy(w[i], w[i], -1 - 0.5f * i, -20);
		}
		// The elite hunter takes the last elite it sees, whatever else is there.
		Assert.Equal(withFlyers, t.Pick(mode, true));
		Assert.Equal(withoutFlyers, t.Pick(mode, false));
	}

	// One shell of each kind hits four goblins with one event, twice: each goblin gets its own share of the
	// event's damage, and the event keeps it.
	[Theory]
	[InlineData("Mortar", 0)]
	[InlineData("Mortar_Cluster", 10)]
	public void AShellHitsFullyNearItsCentreAndLessFurtherOut(string prefab, float y) {
		// Radius 1.5: full damage within 0.65 of the centre, then down to none at 2.15.
		float[] distances = { 0.4f, 1.15f, 1.8f, 2.5f };
		float[] expected = { 4, 4 * (1.5f - 0.5f) / 1.5f, 4 * (1.5f - 1.15f) / 1.5f, 0 };
		ICharacter[] c = new ICharacter[distances.Length];
		for(int i = 0; i < distances.Length; i++) {
			c[i] = Enemy("Goblin", "Target" + i, distances[i], y);
		}
		Engine.Frame();
		CDamageEvent evt = new CDamageEvent(4, EDamageType.Physical);
		IAttackHit shell = UnityEngine.Object.Instantiate(Resources.Load("Other/" + prefab, typeof(IAttackHit)), new Vector3(0, y, 0), Quaternion.identity) as IAttackHit;
		shell.SetRadius(1.5f);
		shell.OnMissleHit(evt);
		shell.OnMissleHit(evt);
		Assert.Equal(4, evt.dam);
		for(int i = 0; i < distances.Length; i++) {
			Assert.Equal(20 - 2 * expected[i], c[i].health, 3);
		}
		Engine.Frame();
		Assert.Null(GameObject.Find(prefab + "(Clone)"));
		Assert.NotNull(GameObject.Find("Boom(Clone)"));
	}

	// Each howitzer shell flies its own scattered path; a ranger whose idle comes due as it starts a throw
	// still throws.
	[Fact]
	public void ShotsStartedAreThrownAndClusterShellsScatter() {
		BindingFlags f = BindingFlags.Instance | BindingFlags.NonPublic;
		ITower howitzer = Tower("Tower_RepeaterMortar");
		ITower scout = Tower("Tower_Scout");
		scout.transform.position = new Vector3(0, 70, 0);
		Enemy("Goblin", "ForHowitzer", 1, 60).SetPath("CombatPath");
		Enemy("Goblin", "ForScout", 1, 70).SetPath("CombatPath");
		foreach(ITower t in new[] { howitzer, scout }) {
			typeof(ITower).GetField("timer", f).SetValue(t, 0f);
		}
		foreach(string idle in new[] { "timer_left", "timer_right", "timer_center" }) {
			typeof(TowerScout_Base).GetField(idle, f).SetValue(scout, 0f);
		}
		Frames(20);
		IAttackHit[] shells = howitzer.GetComponentsInChildren<IAttackHit>();
		Assert.True(shells.Length > 1);
		Assert.True(shells.Select(s => s.transform.position).Distinct().Count() == shells.Length);
		Assert.NotEmpty(scout.GetComponentsInChildren<IAttackHit>());
	}

	[Fact]
	public void DamageFollowsTheResistAndAReducedResistIsOneStepLower() {
		float[] kept = { 1, 0.8f, 0.6f, 0.3f, 0.1f };
		ICharacter c = Enemy("Troll", "Troll", 0, -60);
		Engine.Frame();
		for(int r = 0; r < 5; r++) {
			foreach(EDamageType type in new[] { EDamageType.Physical, EDamageType.Magic }) {
				foreach(bool reduced in new[] { false, true }) {
					c.physicalResist = c.magicalResist = (EResistValue)r;
					c.SetModPhysRes(reduced);
					c.SetModMagicRes(reduced);
					float before = c.health;
					c.Damage(new CDamageEvent(1, type));
					Assert.Equal(kept[reduced ? Math.Max(r - 1, 0) : r], before - c.health, 4);
				}
			}
			float h = c.health;
			c.Damage(new CDamageEvent(1, EDamageType.Other));
			Assert.Equal(1, h - c.health, 4);
		}
		// Killed by three hits in one frame: it pays its worth once, and the later hits find it dead.
		GameObject level = Keep(new GameObject("Level"));
		level.active = false;
		StatusBarController bar = level.AddComponent<StatusBarController>();
		bar.tm_money = level.AddComponent<tk2dTextMesh>();
		typeof(StatusBarController).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, bar);
		typeof(LevelController).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, level.AddComponent<LevelController>());
		MoneyController.SetMoney(0);
		c.Damage(new CDamageEvent(200, EDamageType.Other));
		float left = c.health;
		c.Damage(new CDamageEvent(200, EDamageType.Other));
		c.Damage(new CDamageEvent(200, EDamageType.Other));
		Assert.Equal(left, c.health);
		Engine.Frame();
		Assert.Equal(c.moneyWorth, MoneyController.GetMoney());
	}

	[Fact]
	public void AnUpgradeTakesTheNextLevelsStatsUpToMaster() {
		ITower t = Tower("Tower_Bunker");
		GameData.TowerStatData d = GameData.GetTowerFullData(ETowerType.Rifle_Bunker);
		Assert.Equal(d.data_base.damage_Min, t.internalData.damage_Min);
		t.SetModiferDamagePercentage(0.5f);
		t.Upgrade();
		Assert.Equal(ITower.ETowerLevel.Upgraded, t.currentLevel);
		Assert.Equal(d.data_upgraded.damage_Min * 0.5f, t.internalData.damage_Min);
		Assert.Equal(d.data_upgraded.range, t.internalData.range);
		t.Upgrade();
		t.Upgrade();
		Assert.Equal(ITower.ETowerLevel.Master, t.currentLevel);
		Assert.Equal(d.data_master.fireRate, t.internalData.fireRate);
	}

	[Theory]
	[InlineData("Tower_Scout", ETowerType.Scout_Axe, new[] { 0, 1, 3 }, 1.4f, 1.5f, 1.15f)]
	[InlineData("Tower_Mortar", ETowerType.Mortar_Base, new[] { 20, 21 }, 1, 1.25f, 1.25f)]
	[InlineData("Tower_Forge", ETowerType.Machinery_Forge, new[] { 33 }, 1.15f, 1, 1)]
	[InlineData("Tower_Hammer", ETowerType.Hammer_Base, new[] { 42 }, 1, 1, 1.15f)]
	public void BoughtSkillsChangeANewTowersStats(string prefab, ETowerType type, int[] skills, float rate, float damage, float range) {
		foreach(int id in skills) {
			GameData.GetSkillByID(id).bUnlocked = true;
		}
		ITower t = Tower(prefab);
		CTowerData d = GameData.GetTowerData(type, 0);
		Assert.Equal(d.fireRate * rate, t.internalData.fireRate, 4);
		Assert.Equal(d.damage_Max * damage, t.internalData.damage_Max, 4);
		Assert.Equal(d.range * range, t.internalData.range, 4);
	}

	[Fact]
	public void EnemyPowersActWhileTheyLastThenGo() {
		ICharacter rune = Enemy("Troll", "Runed", 0, -80);
		ICharacter burn = Enemy("Goblin", "Burnt", 0, -90);
		ICharacter healed = Enemy("Goblin", "Healed", 0, -100);
		ICharacter fast = Enemy("Goblin", "Fast", 0, 0, true);
		Engine.Frame();
		rune.gameObject.AddComponent<PowerRuneBase>().SetDam(new CDamageEvent(0.5f, EDamageType.Other));
		burn.gameObject.AddComponent<PowerFlameBase>();
		healed.Damage(new CDamageEvent(10, EDamageType.Physical));
		healed.gameObject.AddComponent<PowerEnemyHealthBoost>();
		fast.gameObject.AddComponent<PowerEnemySpeed>();
		Engine.Frame();
		float x = fast.transform.position.x;
		Frames(60);
		// Speed 1.2 a second, 1.35 times faster; the healing is 0.05 a frame.
		Assert.Equal(1.2f * 1.35f, fast.transform.position.x - x, 2);
		Assert.Equal(13.05f, healed.health, 1);
		Assert.NotNull(fast.transform.Find("BuffHorn(Clone)"));
		Assert.Null(rune.GetComponent<PowerRuneBase>());
		Assert.InRange(160 - rune.health, 30, 30.5f);
		Frames(130);
		Assert.Null(burn.GetComponent<PowerFlameBase>());
		Assert.InRange(20 - burn.health, 5.9f, 6.1f);
		Assert.Null(fast.GetComponent<PowerEnemySpeed>());
		Assert.Null(fast.transform.Find("BuffHorn(Clone)"));
		x = fast.transform.position.x;
		Frames(60);
		Assert.Equal(1.2f, fast.transform.position.x - x, 2);
		Assert.Equal(20, healed.health);
		Frames(60);
		Assert.Null(healed.GetComponent<PowerEnemyHealthBoost>());
	}

	[Fact]
	public void TheHornTheMageAndTheQueenChangeTowersWhileTheyLast() {
		ITower horn = Tower("Tower_Bunker");
		ITower mage = Tower("Tower_Sniper");
		ITower queen = Tower("Tower_Scout");
		float hornRate = horn.internalData.fireRate, mageDamage = mage.internalData.damage_Min, queenRate = queen.internalData.fireRate;
		horn.gameObject.AddComponent<PowerSkillHorn>();
		mage.gameObject.AddComponent<PowerEnemyMageDebuff>();
		// A second queen's debuff does not stack: the fire rate stays above zero.
		queen.gameObject.AddComponent<PowerEnemyQueenDebuff>();
		queen.gameObject.AddComponent<PowerEnemyQueenDebuff>();
		Frames(2);
		Assert.Equal(hornRate * 1.1f, horn.internalData.fireRate, 4);
		Assert.Equal(mageDamage * 0.5f, mage.internalData.damage_Min, 4);
		Assert.Equal(queenRate * 0.35f, queen.internalData.fireRate, 4);
		Assert.NotNull(horn.transform.Find("BuffHorn(Clone)"));
		Assert.NotNull(mage.transform.Find("BuffWeb2(Clone)"));
		Assert.NotNull(queen.transform.Find("BuffWeb(Clone)"));
		Frames(4 * 60);
		Assert.Equal(mageDamage, mage.internalData.damage_Min, 4);
		Assert.Equal(queenRate, queen.internalData.fireRate, 4);
		Assert.Null(queen.transform.Find("BuffWeb(Clone)"));
		Assert.Equal(hornRate * 1.1f, horn.internalData.fireRate, 4);
		Frames(60);
		Assert.Equal(hornRate, horn.internalData.fireRate, 4);
		Assert.Null(horn.GetComponent<PowerSkillHorn>());
	}
}
