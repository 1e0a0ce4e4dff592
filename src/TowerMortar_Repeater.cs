/*
 * Runs a cluster mortar tower that fires on its own timer in Update. When the timer is due and a
 * target character exists, Attack sends nClusters shells along one-second tweened arcs. Each shell
 * is scattered around the point where the target is predicted to be one second later and applies
 * the shared damage event when it lands. PlayAnimation keeps the front and back sprites in step
 * with the level and plays the tower clip while attacking.
 */
using UnityEngine;

public class TowerMortar_Repeater : ITower 
{
	public tk2dAnimatedSprite dwarf;
	public tk2dSprite front;
	public tk2dSprite back;
	
	int id_back0;
	int id_back1;
	int id_back2;
	int id_front0;
	int id_front1;
	int id_front2;
	
	public float splashRadius = 1;
	public float nClusters = 4;
	
	Vector3[] trajectory = new Vector3[3];
	
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		id_back0 = front.GetSpriteIdByName("RM_level1_base");
		id_back1 = front.GetSpriteIdByName("RM_level2_base");
		id_back2 = front.GetSpriteIdByName("RM_level2_base");
		id_front0 = front.GetSpriteIdByName("RM_level1_front");
		id_front1 = front.GetSpriteIdByName("RM_level2_front");		
		id_front2 = front.GetSpriteIdByName("RM_level3_front");		
		
		if (GameData.GetSkillByID(20).bUnlocked)
			towerModifer.mod_range+= 0.25f;
		
		if (GameData.GetSkillByID(21).bUnlocked)
			towerModifer.mod_dam += 0.25f;
				
		if (GameData.GetSkillByID(22).bUnlocked)
			splashRadius *= 1.25f;
		
		base.Start();
	}
	
	//-----------------------------------------------------------------------------
	protected override void Attack()
	{		
		state = ETowerState.Attack;
				
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);		
		CDamageEvent evt = new CDamageEvent(dam, internalData.damageType);
						
		PlayClipAttack();
		
		// There is no null check here because Update only calls Attack when targetCharacter is
		// set.
		Vector3 endPos = targetCharacter.AproxPosInTime(1);	
		Vector3 dir = endPos - attackSlot.position;
		
		// nClusters is a float, so the shell count is its value rounded up; the default 4 gives
		// four shells, all sharing the one damage event.
		for (int i = 0; i < nClusters; i++)
		{
			// A random offset in the x-y plane up to 0.75 long: the end point takes all of it and
			// the apex only a fifth, so the shells leave close together and spread out as they
			// land.
			Vector3 scatter = Random.onUnitSphere * 0.75f;
			scatter.z = 0;			
			IAttackHit hit = Instantiate(Resources.Load("Other/Mortar_Cluster",typeof(IAttackHit)), 
				attackSlot.position, Quaternion.identity) as IAttackHit;
	
			hit.transform.parent = transform;
			hit.SetRadius(splashRadius);
			
			// Each shell gets its own array, since the tween reads its path after this loop.
			trajectory = new Vector3[3];
			trajectory[0] = attackSlot.position;
			trajectory[1] = attackSlot.position + scatter * 0.2f + dir * 0.5f + Vector3.up * 5;
			trajectory[2] = attackSlot.position + scatter + dir;
					
			iTween.MoveTo(hit.gameObject, iTween.Hash("time", 1.0f,
				"path", trajectory,
				"oncompletetarget", hit.gameObject,
				"oncomplete", "OnMissleHit",
				"oncompleteparams", evt,
				"orienttopath",true,
				"easetype", iTween.EaseType.linear));		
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
			
			// About one frame in 300 plays the dwarf clip.
			if (Random.Range(0, 300) < 1)
				dwarf.Play();
			
			if (time >= timer && targetCharacter != null)
			{
				UpdateAttackTimer();
				Attack();
				PlayAnimation();
			}
		}
	}
}
