// The level's prefabs (Resources paths): the ten towers, the enemies the waves send, the life bar, the
// projectiles, the buffs, the rune and the explosion. Blank placeholder art: each sprite and clip frame is
// a name; the clips are those the scripts play, with an event frame where a script acts on one.
using UnityEngine;

static partial class Scenes {
	const float UnitFps = 12;

	static void LevelPrefabs() {
		Towers();
		foreach(string name in Data.EnemyPrefabs()) {
			Enemy(name);
		}
		Others();
	}

	// A root registered under its Resources path, named by the path's last part.
	static GameObject Prefab(string path) {
		GameObject p = Engine.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
		Engine.RegisterPrefab(path, p);
		return p;
	}

	// A clip of placeholder frames named PREFIX + NAME + _1.._frames.
	static tk2dSpriteAnimationClip UnitClip(tk2dAnimatedSprite a, string prefix, string name, int frames, bool loop) {
		string[] sprites = new string[frames];
		for(int i = 0; i < frames; i++) {
			sprites[i] = prefix + name + "_" + (i + 1);
		}
		return a.AddClip(name, UnitFps, loop, sprites);
	}

	static void EventAt(tk2dSpriteAnimationClip clip, int frame, int value) {
		clip.frames[frame].triggerEvent = true;
		clip.frames[frame].eventInt = value;
	}

	// An animated sprite whose first clip has an event frame, played once.
	static tk2dAnimatedSprite Shooter(string name, GameObject parent, float x, float y, string clip, int frames, int eventFrame) {
		tk2dAnimatedSprite a = Make.Anim(name, parent, x, y);
		tk2dSpriteAnimationClip c = UnitClip(a, name + "_", clip, frames, false);
		if(eventFrame >= 0) {
			EventAt(c, eventFrame, 0);
		}
		return a;
	}

	// The clips ITower.PlayAnimation builds: LEVEL_STATE for each level and state (Idle loops).
	static void LevelClips(tk2dAnimatedSprite a, string prefix, int frames) {
		foreach(string level in new[] { "Base_", "Upgraded_", "Master_" }) {
			foreach(string state in new[] { "Idle", "Attack", "Special" }) {
				UnitClip(a, prefix, level + state, frames, state == "Idle");
			}
		}
	}

	// A tower's root: the ITower subclass with its type and targeting, tag Tower on the unit layer, a collider,
	// the attack slot and the audio clips.
	static T Tower<T>(string name, ETowerType type, ETargetingMode mode, bool flyers) where T : ITower {
		GameObject p = Prefab("Towerz/" + name);
		p.tag = "Tower";
		p.layer = Make.UnitLayer;
		Make.Box(p, 1.2f, 1.2f);
		T t = p.AddComponent<T>();
		t.towerType = type;
		t.targetingMode = mode;
		t.bCanTargetFlyers = flyers;
		t.attackSlot = Make.Obj("attackSlot", p, 0, 0.8f).transform;
		string s = name.Substring(name.IndexOf('_') + 1);
		t.audioClips = new ITower.TowerAudioClips();
		t.audioClips.clip_attack = Make.Clip(s + "_attack", 0.5f);
		t.audioClips.clip_build = Make.Clip(s + "_build", 1);
		t.audioClips.clip_sell = Make.Clip(s + "_sell", 1);
		t.audioClips.clip_upgrade = Make.Clip(s + "_upgrade", 1);
		return t;
	}

	static void Towers() {
		// Rangers: three crew members, each throwing on its attack clip's event frame.
		TowerScout_Base scout = Tower<TowerScout_Base>("Tower_Scout", ETowerType.Scout_Axe, ETargetingMode.None, true);
		GameObject o = scout.gameObject;
		scout.back = Make.Sprite("Scout_back", o, 0, 0, "Rangers_level1_back");
		scout.front = Make.Sprite("Scout_front", o, 0, -0.2f, "Rangers_level1_front");
		scout.attackSlot_left = Make.Obj("attackSlot_left", o, -0.4f, 0.7f).transform;
		scout.attackSlot_right = Make.Obj("attackSlot_right", o, 0.4f, 0.7f).transform;
		scout.anim_left = Crew("Scout_left", o, -0.4f, "Hammer");
		scout.anim_center = Crew("Scout_center", o, 0, "Beer");
		scout.anim_right = Crew("Scout_right", o, 0.4f, "Axe");
		scout.anim = scout.anim_center;

		// Repeater: three streams from three slots on the attack sprite's event frame.
		TowerScout_Streamer streamer = Tower<TowerScout_Streamer>("Tower_Streamer", ETowerType.Scout_Streamer, ETargetingMode.None, true);
		o = streamer.gameObject;
		streamer.anim = Make.Anim("Streamer_body", o, 0, 0);
		LevelClips(streamer.anim, "Streamer_", 2);
		streamer.attack = Shooter("Streamer_attack", o, 0, 0.5f, "Attack", 4, 2);
		streamer.dwarf = Make.Anim("Streamer_dwarf", o, 0.3f, 0.3f);
		UnitClip(streamer.dwarf, "Streamer_dwarf_", "Idle", 4, false);
		streamer.attackSlot2 = Make.Obj("attackSlot2", o, -0.3f, 0.7f).transform;
		streamer.attackSlot3 = Make.Obj("attackSlot3", o, 0.3f, 0.7f).transform;

		// Rune smith: the hammer's event frame lays a rune on the target.
		TowerHammer_Base hammer = Tower<TowerHammer_Base>("Tower_Hammer", ETowerType.Hammer_Base, ETargetingMode.Armoured, false);
		o = hammer.gameObject;
		hammer.front = Make.Sprite("Hammer_front", o, 0, 0, "gods_hammer_base1");
		hammer.anim = Shooter("Hammer_strike", o, 0, 0.5f, "Strike", 5, 3);
		hammer.dwarf = Make.Anim("Hammer_dwarf", o, 0.3f, 0.2f);
		UnitClip(hammer.dwarf, "Hammer_dwarf_", "Dwarf_Attack", 4, false);

		// Big hammer: the event frame lays runes on every enemy in range of the slot.
		TowerHammer_Earth earth = Tower<TowerHammer_Earth>("Tower_HammerBig", ETowerType.Hammer_Big, ETargetingMode.Armoured, false);
		o = earth.gameObject;
		earth.front = Make.Sprite("HammerBig_front", o, 0, 0, "GH2_Base1");
		earth.anim = Shooter("HammerBig_strike", o, 0, 0.5f, "Strike", 5, 3);
		earth.halo = Shooter("HammerBig_halo", o, 0, 0, "Halo", 4, -1);
		earth.lighting = Shooter("HammerBig_lighting", o, 0, 0.8f, "Lighting", 4, -1);
		earth.attackSlot.localPosition = new Vector3(0, 0.2f, 0);

		// Mortar: the cannon's event frame fires a shell.
		TowerMortar_Base mortar = Tower<TowerMortar_Base>("Tower_Mortar", ETowerType.Mortar_Base, ETargetingMode.None, false);
		o = mortar.gameObject;
		mortar.back = Make.Sprite("Mortar_back", o, 0, 0, "mortar_level1_back");
		mortar.front = Make.Sprite("Mortar_front", o, 0, -0.2f, "mortar_level1_front");
		mortar.anim = Shooter("Mortar_fire", o, 0, 0.6f, "Fire", 4, 1);
		mortar.cannon = Shooter("Mortar_cannon", o, 0, 0.4f, "Recoil", 3, -1);
		mortar.dwarf = Shooter("Mortar_dwarf", o, 0.4f, 0.1f, "Load", 4, -1);

		// Howitzer: each attack throws its clusters at once.
		TowerMortar_Repeater repeater = Tower<TowerMortar_Repeater>("Tower_RepeaterMortar", ETowerType.Mortar_Reapeter, ETargetingMode.None, false);
		o = repeater.gameObject;
		repeater.back = Make.Sprite("Repeater_back", o, 0, 0, "RM_level1_base");
		repeater.front = Make.Sprite("Repeater_front", o, 0, -0.2f, "RM_level1_front");
		repeater.anim = Shooter("Repeater_fire", o, 0, 0.6f, "Fire", 4, -1);
		repeater.dwarf = Shooter("Repeater_dwarf", o, 0.4f, 0.1f, "Idle", 4, -1);

		// Forge: a burst of flame, then the hit on every enemy in range of the slot.
		TowerMachinery_Forge forge = Tower<TowerMachinery_Forge>("Tower_Forge", ETowerType.Machinery_Forge, ETargetingMode.None, false);
		o = forge.gameObject;
		forge.anim = Make.Anim("Forge_body", o, 0, 0);
		LevelClips(forge.anim, "Forge_", 3);
		forge.anim_Dwarf = Shooter("Forge_dwarf", o, 0.3f, 0.2f, "Work", 4, -1);
		forge._particle = Particles("Forge_fire", o, 0, 0.3f);
		forge.attackSlot.localPosition = new Vector3(0, 0.3f, 0);

		// Flamer: one sprite a direction (the script picks it); the flame particles aim at the target.
		TowerMachinery_Flamer flamer = Tower<TowerMachinery_Flamer>("Tower_Flamer", ETowerType.Machinery_Flamer, ETargetingMode.None, false);
		o = flamer.gameObject;
		flamer.front = Make.Sprite("Flamer_front", o, 0, -0.2f, "flamethrower_base");
		flamer.anim = Make.Anim("Flamer_turret", o, 0, 0.3f);
		foreach(string level in new[] { "Base_", "Upgraded_", "Master_" }) {
			foreach(string state in new[] { "Idle", "Attack", "Special" }) {
				flamer.anim.AddClip(level + state, UnitFps, false, "flamethrower_attack_00");
			}
		}
		Particles("Flamer_flame", o, 0, 0.5f);

		// Rifle squad: an instant shot with a tracer line.
		TowerRifle_Bunker bunker = Tower<TowerRifle_Bunker>("Tower_Bunker", ETowerType.Rifle_Bunker, ETargetingMode.Resistant, true);
		o = bunker.gameObject;
		bunker.back = Make.Sprite("Bunker_back", o, 0, 0, "Pillbox_level1_back");
		bunker.front = Make.Sprite("Bunker_front", o, 0, -0.2f, "Pillbox_level1_front");
		bunker.anim = Shooter("Bunker_shot", o, 0, 0.6f, "Shot", 3, -1);
		bunker.dwarf = Shooter("Bunker_dwarf", o, 0.4f, 0.1f, "Idle", 4, -1);
		Tracer(o);

		// Sniper squad: the bunker's shot, hunting elites.
		TowerRifle_Sniper sniper = Tower<TowerRifle_Sniper>("Tower_Sniper", ETowerType.Rifle_Sniper, ETargetingMode.EliteHunter, true);
		o = sniper.gameObject;
		sniper.front = Make.Sprite("Sniper_front", o, 0, 0, "sniper_lookout_level1");
		sniper.anim = Shooter("Sniper_shot", o, 0, 0.9f, "Shot", 3, -1);
		Tracer(o);
	}

	// A ranger: idle (its first clip, looped), then Attack_ITEM once with the throw on an event frame.
	static tk2dAnimatedSprite Crew(string name, GameObject parent, float x, string item) {
		tk2dAnimatedSprite a = Make.Anim(name, parent, x, 0.4f);
		UnitClip(a, name + "_", "Idle_" + item, 2, true);
		EventAt(UnitClip(a, name + "_", "Attack_" + item, 4, false), 1, 0);
		return a;
	}

	static ParticleSystem Particles(string name, GameObject parent, float x, float y) {
		ParticleSystem ps = Make.Obj(name, parent, x, y).AddComponent<ParticleSystem>();
		ps.playOnAwake = false;
		ps.emissionRate = 0;
		return ps;
	}

	static void Tracer(GameObject parent) {
		Make.Obj("Tracer", parent, 0, 0).AddComponent<LineRenderer>().enabled = false;
	}

	// An enemy: its ICharacter with the data's name and stats, tag Enemy on the unit layer, a collider, and
	// the animated sprite: NAME_Move_Down (played from the start), NAME_Special (event 0 acts, event 1
	// ends it) and NAME_Death (once).
	static void Enemy(string name) {
		GameObject p = Prefab("Mobz/" + name);
		p.tag = "Enemy";
		p.layer = Make.UnitLayer;
		ICharacter c;
		if(name == "Ogre_Shaman") {
			Enemy_Shaman e = p.AddComponent<Enemy_Shaman>();
			e.buffClip = Make.Clip(name + "_buff", 1);
			c = e;
		} else if(name == "Mage") {
			Enemy_Mage e = p.AddComponent<Enemy_Mage>();
			e.buffClip = Make.Clip(name + "_buff", 1);
			c = e;
		} else if(name == "Spider_Queen") {
			Enemy_QueenSpider e = p.AddComponent<Enemy_QueenSpider>();
			e.buffClip = Make.Clip(name + "_buff", 1);
			c = e;
		} else {
			c = p.AddComponent<ICharacter>();
		}
		Data.FillEnemy(name, c);
		Make.Box(p, 0.8f * c.size, 0.8f * c.size);
		tk2dAnimatedSprite a = Make.Anim(name + "_anim", p, 0, 0.3f);
		a.playAutomatically = true;
		UnitClip(a, "", name + "_Move_Down", 4, true);
		tk2dSpriteAnimationClip special = UnitClip(a, "", name + "_Special", 6, false);
		EventAt(special, 2, 0);
		EventAt(special, 5, 1);
		UnitClip(a, "", name + "_Death", 4, false);
	}

	// A root that shows one sprite.
	static GameObject Shown(string path, string sprite) {
		GameObject p = Prefab(path);
		p.AddComponent<Renderer>();
		p.AddComponent<tk2dSprite>().SetSprite(sprite);
		return p;
	}

	static void Others() {
		Shown("Other/LifeBar", "LifeBar").AddComponent<LifeBarController>();
		Shown("Other/Mortar", "Mortar_shell").AddComponent<AttackMortar>().clip = Make.Clip("Mortar_hit", 1);
		Shown("Other/Mortar_Cluster", "Mortar_cluster").AddComponent<AttackSplash>().clip = Make.Clip("Cluster_hit", 1);
		foreach(string item in new[] { "Thrown_Hammer", "Thrown_Beer", "Thrown_Axe", "Stream" }) {
			Shown("Other/" + item, item).AddComponent<AttackThrown>();
		}
		foreach(string item in new[] { "BuffHorn", "BuffWeb", "BuffWeb2", "Skill_Rune" }) {
			Shown("Other/" + item, item);
		}
		tk2dAnimatedSprite boom = Make.Anim("Boom_anim", Prefab("SFX/Boom"), 0, 0);
		boom.playAutomatically = true;
		UnitClip(boom, "", "Boom", 4, false);
	}
}
