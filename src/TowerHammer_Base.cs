/*
 * Single-target tower. Attack plays the dwarf animation. An event frame in the tower animation
 * calls Shot, which attaches a PowerRuneBase with the damage to the current target. If the target
 * is gone, TryAnother picks a new one. Clip completion returns the tower to Idle. PlayAnimation
 * sets the front sprite by tower level.
 */
using UnityEngine;

public class TowerHammer_Base : ITower {
	public tk2dAnimatedSprite dwarf;
	public tk2dSprite front;
	
	
	int id_front0, id_front1, id_front2;
	
	protected override void Awake ()
	{
		// Sprite ids are resolved once here, so PlayAnimation only assigns integers.
		id_front0 = front.GetSpriteIdByName("gods_hammer_base1");
		id_front1 = front.GetSpriteIdByName("gods_hammer_base2");
		id_front2 = front.GetSpriteIdByName("gods_hammer_base3");
	}
	
	protected override void Start ()
	{
		base.Start ();
		towerName = GameData.GetTowerFullData(towerType).name;
		
		// Shot runs on event frames, and AnimIdle runs when a clip finishes.
		anim.animationEventDelegate += new tk2dAnimatedSprite.AnimationEventDelegate(Shot);
		
		anim.animationCompleteDelegate += new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimIdle);
		
		// With skill 42 unlocked, range gets a 0.15 modifier through SetModiferRange.
		if(GameData.GetSkillByID(42).bUnlocked)
		{
			SetModiferRange(0.15f);
		}
	}
	
	protected override void Attack ()
	{
		base.Attack();
	
		dwarf.Play("Dwarf_Attack");
		
	}
	
	void Shot(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
		if(targetCharacter != null)
		{
			// The random damage is multiplied by Time.deltaTime, so it depends on frame time. For
			// example, a roll of 10 at 60 fps gives about 0.17.
			float damage = Random.Range(internalData.damage_Min, internalData.damage_Max) * Time.deltaTime;
			CDamageEvent dam = new CDamageEvent(damage, internalData.damageType);
			
			if(GameData.GetSkillByID(43).bUnlocked)
			{
				dam.dam *= 1.5f;
			}
			// Skill 41 changes only the damage type to Other; the amount is unchanged.
			if(GameData.GetSkillByID(41).bUnlocked)
			{
				dam.type = EDamageType.Other;
			}
			
			// targetCharacter can be set while target is null, so both are checked.
			if(target != null)
			{
				target.gameObject.AddComponent<PowerRuneBase>().SetDam(dam);
				PlayClipAttack();
			}
			else
			{
				TryAnother(sprite, clip, frame, frameNum);
			}

		}
		else
		{
			TryAnother(sprite, clip, frame, frameNum);
		}
	}
	
	/// <summary>
	/// When the newly picked target has an ICharacter, Shot is retried with both fields set and
	/// applies the damage directly. Without one, the tower goes Idle. When GetTowerTarget returns
	/// null, nothing changes.
	/// </summary>
	void TryAnother(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
			target = GetTowerTarget();
			if(target != null)
			{
				targetCharacter = target.GetComponent<ICharacter>();
				if(targetCharacter != null)
				{
					Shot(sprite, clip, frame, frameNum);
				}
				else
				{
					state = ETowerState.Idle;
					PlayAnimation();
				}
			}
	}
	
	
	
	void AnimIdle(tk2dAnimatedSprite sprite, int clipId) {
		if(state != ETowerState.Idle) state = ETowerState.Idle;
	}
	protected override void PlayAnimation()
	{
		// A currentLevel other than these three leaves the front sprite as it is.
		switch(currentLevel)
		{
		case ETowerLevel.Base:
			front.spriteId = id_front0;
			break;
		case ETowerLevel.Upgraded:
			front.spriteId = id_front1;
			break;
		case ETowerLevel.Master:
			front.spriteId = id_front2;
			break;
		}
		
		// Only the Attack state restarts the tower animation.
		if(state == ETowerState.Attack)
		{
			
			anim.Play();
		}
	}
}
