/*
 * Deals area damage where a mortar shell lands and then plays an explosion effect scaled to the
 * blast radius. Each collider tagged "Enemy" inside radius that has an ICharacter takes damage.
 * With bRedux, damage falls off with distance and two unlocked skills can widen the full-damage
 * zone and raise damage. Base hit handling and the sound run after the damage pass.
 */
using UnityEngine;

public class AttackMortar : IAttackHit {

	public AudioClip clip;
	public bool bRedux = true;
	
	public override void OnMissleHit( CDamageEvent evt ) {
		Vector3 center = transform.position;
		
		Collider[] cols = Physics.OverlapSphere( transform.position, radius );
		foreach( Collider col in cols ) {
			if( col.tag == "Enemy" ) {
				ICharacter  enemy  = col.GetComponent( typeof( ICharacter )) as ICharacter;
				if(enemy != null)
				{
					if(bRedux)
					{
						float offset = 0.65f;
						if(GameData.GetSkillByID(23).bUnlocked) offset += 0.45f;
						// Distance minus offset is clamped to [0, radius], so anything within
						// offset takes full damage and damage falls linearly to zero at offset +
						// radius. For example, radius 3, offset 0.65 and distance 2.15 give clamp
						// 1.5, so mod = (3 - 1.5) / 3 = 0.5.
						float mod = (radius - Mathf.Clamp( Vector3.Distance(center, enemy.transform.position)-offset, 0, radius))/radius;
						
						// Each enemy gets its own event, so the scaling and the skill bonus never
						// change evt, which is shared across the loop.
						CDamageEvent reduxEvent = new CDamageEvent(evt.dam * mod, evt.type);
						if(evt.bSpecialPower) reduxEvent.AddPower(evt.powerName);
						
						// The 1.5x bonus is applied after falloff, so a mod of 0.5 becomes 0.75 of
						// the base damage.
						if(GameData.GetSkillByID(24).bUnlocked) reduxEvent.dam*=1.5f;
						
						enemy.Damage(reduxEvent);
					}
					else
					{
						enemy.Damage(evt);
					}
				}
			}
		}
		GameObject boom =  Instantiate(Resources.Load("SFX/Boom"), transform.position, Quaternion.identity ) as GameObject;
		tk2dAnimatedSprite animHit =  boom.GetComponentInChildren<tk2dAnimatedSprite>();
		animHit.scale = Vector3.one * radius;	
		
		
		base.OnMissleHit(evt);
		
		SoundController.PlayAudioClip(clip);
		
		Destroy( boom, 0.4f);
	}
}
