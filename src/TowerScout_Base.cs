/*
 * Runs a tower of three dwarves who throw a hammer, a beer or an axe. On each due attack,
 * PlayAttackAnimation starts the throw clip of a dwarf other than the last thrower. That clip's
 * event frame calls Shot, which tweens the matching projectile along a low one-second arc to the
 * predicted target position, and its completion plays the dwarf's idle clip. Each dwarf has an
 * idle flag and a timer: the timer is parked while the dwarf throws, and otherwise Update uses it
 * to replay idle clips every 0.5 to 1.5 seconds.
 */
using UnityEngine;

public class TowerScout_Base : ITower 
{
	public Transform attackSlot_left, attackSlot_right;
	
	public tk2dAnimatedSprite anim_left, anim_right, anim_center;	
	public tk2dSprite front;
	public tk2dSprite back;
	int id_back0;
	int id_back1;
	int id_back2;
	int id_front0;
	int id_front1;
	int id_front2;
	
	/// <summary>
	/// Set by a dwarf's event handler after it throws and read by its completion handler, so an
	/// idle clip plays only once the throw has happened or the timer forces it.
	/// </summary>
	bool bIdle_Left = false;
	bool bIdle_Right = false;
	bool bIdle_Center = false;	
	/// <summary>
	/// The time at which each dwarf's idle clip restarts; it is float.MaxValue while that dwarf is
	/// throwing.
	/// </summary>
	float timer_left, timer_right, timer_center;
	float timer_min = 0.5f;
	float timer_max = 1.5f;
	/// <summary>
	/// Starts outside 0 to 2, so the first throw may come from any dwarf.
	/// </summary>
	int prevDwarf = 5;
	
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		id_back0 = front.GetSpriteIdByName("Rangers_level1_back");
		id_back1 = front.GetSpriteIdByName("Rangers_level2_back");
		id_back2 = front.GetSpriteIdByName("Rangers_level3_back");
		id_front0 = front.GetSpriteIdByName("Rangers_level1_front");		
		id_front1 = front.GetSpriteIdByName("Rangers_level2_front");		
		id_front2 = front.GetSpriteIdByName("Rangers_level3_front");		
		
		UpdateTowerBaseStats();
		
		// Skill 3 adds to the same modifiers as skills 0 and 1, so with all three unlocked the
		// fire-rate modifier gains 0.4 and the damage modifier 0.5.
		if (GameData.GetSkillByID(0).bUnlocked)
			towerModifer.mod_fireRate += 0.2f;
	
		if (GameData.GetSkillByID(1).bUnlocked)
			towerModifer.mod_dam += 0.2f;
		
		if (GameData.GetSkillByID(3).bUnlocked)
		{
			towerModifer.mod_dam += 0.3f;
			towerModifer.mod_fireRate += 0.2f;
			towerModifer.mod_range += 0.15f;
		}
		
		UpdateInternalData();
		UpdateAttackTimer();
		
		bActive = true;
		
		// The base animated sprite is cleared; this tower drives its three dwarf sprites directly.
		anim = null;
		anim_left.animationEventDelegate += OnDwarfLeft;
		anim_left.animationCompleteDelegate += AnimIdle_Left;		
		
		anim_right.animationEventDelegate += OnDwarfRight;
		anim_right.animationCompleteDelegate += AnimIdle_Right;	

		anim_center.animationEventDelegate += OnDwarfCenter;
		anim_center.animationCompleteDelegate += AnimIdle_Center;		

		anim_left.Play();
		anim_right.Play();
		anim_center.Play();
		
		// Staggers the first idle restarts by a random 0.5 to 1.5 seconds each.
		timer_left = time + Random.Range(timer_min, timer_max);
		timer_right = time + Random.Range(timer_min, timer_max);
		timer_center = time + Random.Range(timer_min, timer_max);
	}
	
	//-----------------------------------------------------------------------------
	protected void PlayAttackAnimation()
	{
		int d = Random.Range(0, 3);
		
		// Rerolls until the dwarf differs from the last thrower, so no dwarf throws twice in a
		// row; with three choices each reroll succeeds two times in three.
		while (d == prevDwarf)
			d = Random.Range(0, 3);
		
		prevDwarf = d;
		
		switch (d)
		{
			// 0 is left and hammer, 1 is center and beer, 2 is right and axe; Shot uses the same
			// numbering. The thrower's forced idle waits until its clip completes.
			case 0: PlayAttack("Hammer", anim_left); timer_left = float.MaxValue; break;
			case 1: PlayAttack("Beer", anim_center); timer_center = float.MaxValue; break;
			case 2: PlayAttack("Axe", anim_right); timer_right = float.MaxValue; break;
		}		
	}
	
	//-----------------------------------------------------------------------------
	protected override void Attack()
	{
		PlayAttackAnimation();		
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
	void OnDwarfLeft(
		tk2dAnimatedSprite sprite,  
		tk2dSpriteAnimationClip clip,
		tk2dSpriteAnimationFrame frame,
		int frameNum)
	{		
		Shot(0);
		// Lets AnimIdle_Left play the idle clip when the throw clip completes.
		bIdle_Left = true;
	}
	
	//-----------------------------------------------------------------------------
	void OnDwarfRight(
		tk2dAnimatedSprite sprite,  
		tk2dSpriteAnimationClip clip,
		tk2dSpriteAnimationFrame frame,
		int frameNum)
	{		
		Shot(2);
		bIdle_Right = true;
	}

	//-----------------------------------------------------------------------------
	void OnDwarfCenter(
		tk2dAnimatedSprite sprite,  
		tk2dSpriteAnimationClip clip,
		tk2dSpriteAnimationFrame frame,
		int frameNum)
	{		
		Shot(1);
		bIdle_Center = true;
	}

	//-----------------------------------------------------------------------------
	void AnimIdle_Left(
		tk2dAnimatedSprite sprite, 
		int clipId)
	{
		// Without the flag, the completion of a clip that has not thrown yet is ignored.
		if (bIdle_Left)
		{
			PlayIdle("Hammer", sprite);
			bIdle_Left = false;
			// Schedules the next forced idle restart 0.5 to 1.5 seconds from now.
			timer_left = time + Random.Range(timer_min, timer_max);			
		}
	}
	
	//-----------------------------------------------------------------------------
	void AnimIdle_Right(
		tk2dAnimatedSprite sprite, 
		int clipId)
	{
		if (bIdle_Right)
		{
			state = ETowerState.Idle;
			PlayIdle("Axe", sprite);
			bIdle_Right = false;			
			timer_right = time + Random.Range(timer_min, timer_max);			
		}
	}

	//-----------------------------------------------------------------------------
	void AnimIdle_Center(
		tk2dAnimatedSprite sprite, 
		int clipId)
	{
		if (bIdle_Center)
		{
			state = ETowerState.Idle;
			PlayIdle("Beer", sprite);
			bIdle_Center = false;		
			timer_center = time + Random.Range(timer_min, timer_max);			
		}
	}
	
	//-----------------------------------------------------------------------------
	void PlayIdle(string projectile, tk2dAnimatedSprite sprite)
	{
		sprite.Play("Idle_" + projectile);
	}
	
	//-----------------------------------------------------------------------------
	void PlayAttack(string projectile, tk2dAnimatedSprite sprite)
	{
		sprite.Play("Attack_" + projectile);
	}
	
	//-----------------------------------------------------------------------------
	void Shot(int nDwarf)
	{
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);		
		CDamageEvent evt = new CDamageEvent(dam, internalData.damageType);
						
		Vector3 endPos;
		ICharacter ch = targetCharacter;
		
		Vector3 start = Vector3.zero;
		string name = "Other/Thrown_";
		
		switch (nDwarf)
		{
			// Each dwarf throws from its own slot: left and right have dedicated transforms and
			// the centre uses attackSlot.
			case 0: name += "Hammer"; start = attackSlot_left.position; break;
			case 1: name += "Beer"; start = attackSlot.position; break;
			case 2: name += "Axe"; start = attackSlot_right.position; break;
		}
				
		if (ch != null)		
		{			
			endPos = ch.AproxPosInTime(1);			
		}
		else
		{
			endPos = targetLastPos;
		}
		
		Vector3 dir = endPos - start;
						
		IAttackHit hit = Instantiate(Resources.Load(name, typeof(IAttackHit)), 
			start, Quaternion.identity) as IAttackHit;

		hit.transform.parent = transform;
		hit.SetTarget(target);
		
		Vector3[] path = new Vector3[3];
		path[0] = start;
		// The apex rises only 1 unit: from (1,0,0) to a predicted (5,2,0), the path is (1,0,0),
		// (3,2,0), (5,2,0).
		path[1] = start + dir * 0.5f + Vector3.up * 1;
		path[2] = start + dir;
				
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
	protected override void Update()
	{
		if (bActive)
		{
			time += Time.deltaTime;
			GetTowerTarget();

			if (target != null)
				targetLastPos = target.position;
			
			// The dwarf is chosen here, but no damage leaves until the chosen clip reaches its
			// event frame.
			if (time >= timer && targetCharacter != null)
			{
				UpdateAttackTimer();
				Attack();
			}
			
			// Forces idle after the timer even if no throw happened (a thrower's timer is held until
			// its clip completes); the flag is set first so AnimIdle_Left acts on it.
			if (!bIdle_Left && time > timer_left)
			{
				bIdle_Left = true;
				AnimIdle_Left(anim_left, 0);
			}

			if (!bIdle_Right && time > timer_right)
			{
				bIdle_Right = true;
				AnimIdle_Right(anim_right, 0);
			}

			if (!bIdle_Center && time > timer_center)
			{
				bIdle_Center = true;
				AnimIdle_Center(anim_center, 0);
			}
		}
	}
}
