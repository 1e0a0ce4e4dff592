/*
 * Runs a forge tower whose attack is a delayed area blast. Attack rolls the damage, switches to
 * the attack animation and starts AttackHit. AttackHit plays the dwarf, a particle burst and the
 * attack sound, then half a second later damages every enemy-tagged collider with an ICharacter
 * within range of the attack slot.
 */
using UnityEngine;
using System.Collections;

public class TowerMachinery_Forge : ITower 
{
	public ParticleSystem _particle;
	public tk2dAnimatedSprite anim_Dwarf;
	
	protected override void Awake()
	{
		towerName = GameData.GetTowerFullData(towerType).name;
	}

	protected override void  Start()
	{		
		base.Start();

		if (GameData.GetSkillByID(33).bUnlocked)
			SetModiferFireRate(0.15f);
	}
	
	protected override void Attack()
	{
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);
		CDamageEvent evt = new CDamageEvent(dam, internalData.damageType);
		evt.powerName = internalData.powerName;
		
		state = ETowerState.Attack;	
		PlayAnimation();
		
		StartCoroutine(AttackHit(evt));
	}
	
	//-----------------------------------------------------------------------------
	IEnumerator AttackHit(CDamageEvent evt)
	{
		state = ETowerState.Attack;
		anim_Dwarf.Play();		
		
		_particle.emissionRate = 200;
		_particle.Play();
		
		PlayClipAttack();
				
		// The damage is rolled before this wait but applied after it, to whatever stands in the
		// sphere at that moment, and every target shares the one event.
		yield return new WaitForSeconds(0.5f);
		
		_particle.Stop();
	
		// Get all targets within the area
		Collider[] col = Physics.OverlapSphere(attackSlot.position, internalData.range);
		foreach (Collider c in col)
		{
			if (c.tag == "Enemy")
			{
				ICharacter ch = c.GetComponent<ICharacter>();
				
				if (ch != null)	
				{
					ch.Damage(evt);
					
					if (GameData.GetSkillByID(30).bUnlocked)
						ch.gameObject.AddComponent<PowerFlameBase>();
				}
			}
		}
	}
}
