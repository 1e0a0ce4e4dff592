using UnityEngine;

public class AttackThrown : IAttackHit {

	
	public override void OnMissleHit( CDamageEvent evt ) {
		
		// Damages only the locked target, with no area. Nothing is hit if the target is gone.
		if( target != null ) {
			ICharacter c2  = target.GetComponent( typeof( ICharacter )) as ICharacter;
			if(c2 != null) c2.Damage(evt);
		}
		
		base.OnMissleHit(evt);
		
	}
}
