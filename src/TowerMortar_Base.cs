/*
 * Runs a mortar tower whose shells are spawned from an animation event rather than from an Attack
 * override. Start applies skill-based range, damage and splash bonuses, then hooks Shot to the
 * animation's event frame and AnimIdle to its completion. PlayAnimation sets the level sprites
 * and, in the attack state, plays the dwarf, cannon and tower clips. Each Shot lobs one shell
 * along a three-point arc for one second, and the shell applies the damage when it arrives.
 */
using UnityEngine;

public class TowerMortar_Base : ITower 
{
	public tk2dAnimatedSprite dwarf;
	public tk2dAnimatedSprite cannon;
	public tk2dSprite front;
	public tk2dSprite back;
	
	int id_back0;
	int id_back1;
	int id_back2;
	int id_front0;
	int id_front1;
	int id_front2;
	
	public float splashRadius = .75f;
	
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		id_back0 = front.GetSpriteIdByName("mortar_level1_back");
		id_back1 = front.GetSpriteIdByName("mortar_level2_back");
		id_back2 = front.GetSpriteIdByName("mortar_level3_back");
		id_front0 = front.GetSpriteIdByName("mortar_level1_front");
		id_front1 = front.GetSpriteIdByName("mortar_level2_front");		
		id_front2 = front.GetSpriteIdByName("mortar_level3_front");		
		
		if (GameData.GetSkillByID(20).bUnlocked)
			towerModifer.mod_range+= 0.25f;
		
		if (GameData.GetSkillByID(21).bUnlocked)
			towerModifer.mod_dam += 0.25f;
				
		// Skills 22 and 23 stack multiplicatively on the radius: 0.75 becomes 0.9375, then about
		// 1.17.
		if (GameData.GetSkillByID(22).bUnlocked)
			splashRadius *= 1.25f;
		
		if (GameData.GetSkillByID(23).bUnlocked)
			splashRadius *= 1.25f;
		

		base.Start();
		anim.animationEventDelegate += Shot;
		anim.animationCompleteDelegate += AnimIdle;
	}
	
	//-----------------------------------------------------------------------------
	void Shot(
		tk2dAnimatedSprite sprite,  
		tk2dSpriteAnimationClip clip,
		tk2dSpriteAnimationFrame frame,
		int frameNum)
	{
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);		
		CDamageEvent evt = new CDamageEvent(dam, internalData.damageType);
				
		if (GameData.GetSkillByID(23).bUnlocked)
			evt.dam *= 1.5f;
				
		Vector3 endPos;
		
		ICharacter ch = targetCharacter;				
		if (ch != null)		
		{			
			// Predicts one second ahead to match the one-second flight below; with no live
			// character the shell goes to the last seen position.
			endPos = ch.AproxPosInTime(1);			
		}
		else
		{
			endPos = targetLastPos;
		}
		
		Vector3 dir = endPos - attackSlot.position;
						
		IAttackHit hit = Instantiate(Resources.Load("Other/Mortar",typeof(IAttackHit)), 
			attackSlot.position, Quaternion.identity) as IAttackHit;

		hit.transform.parent = transform;
		hit.SetRadius(splashRadius);
	
		Vector3[] path = new Vector3[3];
		path[0] = attackSlot.position;
		// The midpoint of the path is raised 4 units to make the arc: from (0,0,0) to an end 6
		// right and 2 down, the path is (0,0,0), (3,3,0), (6,-2,0).
		path[1] = attackSlot.position + dir * 0.5f + Vector3.up * 4;
		path[2] = attackSlot.position + dir;
				
		iTween.MoveTo(hit.gameObject, iTween.Hash("time", 1.0f,
			"path", path,
			"oncompletetarget", hit.gameObject,
			"oncomplete", "OnMissleHit",
			"oncompleteparams", evt,
			"orienttopath",true,
			"easetype", iTween.EaseType.linear));		
					
		PlayClipAttack();
	}
	
	//-----------------------------------------------------------------------------
	void AnimIdle(
		tk2dAnimatedSprite sprite, 
		int clipId)
	{
		if (state != ETowerState.Idle)
		{
			// The state is set to idle before PlayAnimation, so the call only refreshes the level
			// sprites and starts no clip.
			state = ETowerState.Idle;
			PlayAnimation();
		}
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
		
		if (state == ETowerState.Attack)
		{
			dwarf.Play();
			cannon.Play();
			anim.Play();
		}
	}
}
