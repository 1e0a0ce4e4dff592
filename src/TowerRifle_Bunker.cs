/*
 * Runs an instant-hit rifle tower. When the timer is due and a target character exists, Attack
 * rolls and multiplies the damage and applies it at once, while DrawLine flashes a tracer from the
 * attack slot to the target for 0.05 seconds. Start does the setup itself without calling
 * base.Start: it reads the level sprite ids, applies the range skill, refreshes the stats and the
 * timer, and caches the animated sprite and the line renderer. The sniper tower derives from this
 * class and reuses its fields and DrawLine.
 */
using UnityEngine;
using System.Collections;

public class TowerRifle_Bunker : ITower 
{
	protected LineRenderer ren;
	public tk2dSprite front;
	public tk2dSprite back;
	protected int id_back0;
	protected int id_back1;
	protected int id_back2;
	protected int id_front0;
	protected int id_front1;
	protected int id_front2;
	
	public tk2dAnimatedSprite dwarf;
			
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		id_back0 = front.GetSpriteIdByName("Pillbox_level1_back");
		id_back1 = front.GetSpriteIdByName("Pillbox_level2_back");
		id_back2 = front.GetSpriteIdByName("Pillbox_level3_back");
		id_front0 = front.GetSpriteIdByName("Pillbox_level1_front");		
		id_front1 = front.GetSpriteIdByName("Pillbox_level2_front");		
		id_front2 = front.GetSpriteIdByName("Pillbox_level3_front");		
		
		UpdateTowerBaseStats();
		
		if (GameData.GetSkillByID(12).bUnlocked)
			towerModifer.mod_range = 1.15f;
		
		UpdateInternalData();
		UpdateAttackTimer();
		
		bActive = true;
		anim = GetComponentInChildren<tk2dAnimatedSprite>();
		
		ren = GetComponentInChildren<LineRenderer>();
		// The tracer stays hidden until the first shot.
		ren.SetPosition(0, attackSlot.position);
		ren.enabled = false;
	}

	//-----------------------------------------------------------------------------
	protected override void Attack()
	{
		ICharacter ch = targetCharacter;
		
		state = ETowerState.Attack;	
		anim.Play();
		
		PlayClipAttack();
		StartCoroutine(DrawLine(targetCharacter.transform.position));
		
		// Calculate the dmg we have to apply
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);
		
		// The multipliers stack: a roll of 10 with skills 10, 13 and 11 all applying gives 10 ×
		// 1.5 × 2.5 × 2 = 75.
		if (GameData.GetSkillByID(10).bUnlocked && ch.magicalResist >= ch.physicalResist)
			dam *= 1.5f;
		
		if (GameData.GetSkillByID(13).bUnlocked)
			dam *= 2.5f;
		
		// Random.Range on ints excludes the top value, so this picks 0 to 100, and the doubling
		// applies on 11 of 101 values, about 10.9%.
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
				back.spriteId = id_back0;
				break;
			case ETowerLevel.Upgraded:
				front.spriteId = id_front1;
				back.spriteId = id_back1;
				break;
			case ETowerLevel.Master:
				front.spriteId = id_front2;
				back.spriteId = id_back2;
				break;
		}
	}
	
	//-----------------------------------------------------------------------------
	protected IEnumerator DrawLine(Vector3 dest)
	{		
		// Moves the tracer's start by up to 0.6 in the x-y plane, so successive shots do not draw
		// the same line.
		Vector3 r = Random.insideUnitSphere * 0.6f;
		r.z = 0;
		ren.SetPosition(0, attackSlot.position + r);
		ren.SetPosition(1, dest);
		ren.enabled = true;
		
		yield return new WaitForSeconds(0.05f);
		ren.enabled = false;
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
			
			if (Random.Range(0, 300) < 1)
				dwarf.Play();
			
			if (time >= timer && targetCharacter != null)
			{
				UpdateAttackTimer();
				Attack();
			}
		}
	}
}
