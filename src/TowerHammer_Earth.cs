/*
 * Area tower. Each attack event frame rolls one random damage value and attaches a PowerRuneBase
 * carrying it to every Enemy-tagged collider within range of attackSlot. PlayAnimation sets the
 * front sprite by level and, in Attack, plays the tower, halo and lightning sprites together.
 */
using UnityEngine;

public class TowerHammer_Earth : ITower {
	
	public tk2dAnimatedSprite lighting, halo;
	
	public tk2dSprite front;

	int id_front0, id_front1, id_front2;
	
	int shotCount;
	protected override void Start ()
	{
		// Ids are resolved before base.Start, so they are ready if PlayAnimation runs during it.
		id_front0 = front.GetSpriteIdByName("GH2_Base1");
		id_front1 = front.GetSpriteIdByName("GH2_Base2");
		id_front2 = front.GetSpriteIdByName("GH2_Base3");
		
		base.Start ();
		anim.animationEventDelegate += new tk2dAnimatedSprite.AnimationEventDelegate(Shot);
		shotCount = 0;
	}
	
	void Shot(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
		// One roll per event, with no deltaTime scaling, and the same event instance goes to every
		// enemy hit.
		float damage = Random.Range(internalData.damage_Min, internalData.damage_Max);
		CDamageEvent dam = new CDamageEvent(damage, internalData.damageType);
		
		// shotCount only feeds the log line below.
		shotCount ++;
		print("playing clip "+ time + " times played: " + shotCount);
		
		PlayClipAttack();
		
		Collider[] cols = Physics.OverlapSphere( attackSlot.position, internalData.range );
		foreach( Collider col in cols ) {
			if( col.tag == "Enemy" ) {
				col.gameObject.AddComponent<PowerRuneBase>().SetDam(dam);
			}
		}
	}
	protected override void PlayAnimation()
	{
		switch(currentLevel)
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
		
		// Halo and lightning restart together with the tower animation, but only in Attack.
		if(state == ETowerState.Attack)
		{
			anim.Play();
			halo.Play();
			lighting.Play();
		}
	}
	
}
