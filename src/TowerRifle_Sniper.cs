/*
 * Runs a sniper version of the rifle tower that reuses its tracer and hit-scan damage but has a
 * single front sprite per level. Start repeats the base setup with its own sprite names. Attack
 * also triggers the animation by calling PlayAnimation after setting the attack state, and Update
 * fires on the timer only when a target character exists.
 */
using UnityEngine;

public class TowerRifle_Sniper : TowerRifle_Bunker 
{
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		// Only the front ids are set, and PlayAnimation here never touches the back sprite.
		id_front0 = front.GetSpriteIdByName("sniper_lookout_level1");
		id_front1 = front.GetSpriteIdByName("sniper_lookout_level2");		
		id_front2 = front.GetSpriteIdByName("sniper_lookout_level3");		
		
		UpdateTowerBaseStats();
		
		if (GameData.GetSkillByID(12).bUnlocked)
			towerModifer.mod_range = 1.15f;
		
		UpdateInternalData();
		UpdateAttackTimer();
				
		bActive = true;
		anim = GetComponentInChildren<tk2dAnimatedSprite>();
		
		ren = GetComponentInChildren<LineRenderer>();
		ren.SetPosition(0, attackSlot.position);
		ren.enabled = false;
	}
	
	//-----------------------------------------------------------------------------
	protected override void Attack()
	{
		ICharacter ch = targetCharacter;
		
		state = ETowerState.Attack;	
		// The state is set first, so PlayAnimation both refreshes the level sprite and plays the
		// clip.
		PlayAnimation();
		
		PlayClipAttack();
		StartCoroutine(DrawLine(targetCharacter.transform.position));
		
		// Calculate the dmg we have to apply
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);
		
		// The 1.5 bonus here depends on the target being elite, not on its resistances.
		if (GameData.GetSkillByID(10).bUnlocked && ch.bElite)
			dam *= 1.5f;
		
		if (GameData.GetSkillByID(13).bUnlocked)
			dam *= 2.5f;
		
		if (GameData.GetSkillByID(11).bUnlocked && Random.Range(0, 101) <= 10)
			dam *= 2;
					
		CDamageEvent evt = new CDamageEvent(dam, internalData.damageType);
		ch.Damage(evt);
	}
	
	//-----------------------------------------------------------------------------
	protected override void PlayAnimation()
	{
		switch (currentLevel)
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
		
		if (state == ETowerState.Attack)
			anim.Play();
	}
	
	//-----------------------------------------------------------------------------
	protected override void Update()
	{
		if (bActive)
		{
			time += Time.deltaTime;
			GetTowerTarget();

			if (target != null)
				targetLastPos = target.position;
			
			if (time >= timer && targetCharacter != null)
			{
				UpdateAttackTimer();
				Attack();
			}
		}
	}
}
