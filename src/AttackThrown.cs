/*
 * Single-target hit: damages the stored target only if it still exists and has an ICharacter, then
 * runs the base hit handling.
 */
using UnityEngine;

public class AttackThrown : IAttackHit {

	
	public override void OnMissleHit( CDamageEvent evt ) {
		
		if( target != null ) {
			ICharacter character  = target.GetComponent( typeof( ICharacter )) as ICharacter;
			if(character != null) character.Damage(evt);
		}
		
		base.OnMissleHit(evt);
		
	}
}
