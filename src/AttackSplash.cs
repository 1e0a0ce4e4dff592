/*
 * Splash damage on impact: each collider tagged "Enemy" within radius that has an ICharacter is
 * damaged. With bRedux the damage falls off linearly with distance. Then an explosion effect
 * scaled to radius spawns, base hit handling and the sound run, and the effect is removed after
 * 0.4 s.
 */
using UnityEngine;

public class AttackSplash : IAttackHit {

	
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
						// Falloff works the same way as the mortar's. With skill 23, offset
						// becomes 1.1, so at radius 2 an enemy 2.1 away gets (2 - 1) / 2 = 0.5 of
						// the damage.
						float mod = (radius - Mathf.Clamp( Vector3.Distance(center, enemy.transform.position) - offset, 0, radius))/radius;
						// A fresh event per enemy keeps the incoming evt unscaled for the other
						// enemies.
						CDamageEvent reduxEvent = new CDamageEvent(evt.dam * mod, evt.type);
						if(evt.bSpecialPower) reduxEvent.AddPower(evt.powerName);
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
