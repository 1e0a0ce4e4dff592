/*
 * Enemy that every timerToBuff seconds stops to play a special animation. The cast event frame
 * adds a PowerEnemySpeed to every other Enemy-tagged collider within buffRadius. A different event
 * value resumes walking. At the path's end it loots the city and destroys itself.
 */
using UnityEngine;

public class Enemy_Shaman : ICharacter
{
	float time, timer;
	bool bSpecial;
	public float timerToBuff = 8;
	public float buffRadius = 3;
	public AudioClip buffClip;
	Collider col;
	
	protected override void Awake()
	{
		base.Awake();
		time = 0;
		timer = 0;
		// The first cast happens timerToBuff seconds after spawn; 8 s with the defaults.
		timer = time + timerToBuff;
		anim.animationEventDelegate += new tk2dAnimatedSprite.AnimationEventDelegate(AnimEvt);	
		col = collider;
	}
	
	protected override void Update()
	{
		time += Time.deltaTime;
		if(time >= timer)
		{
			// The next cast is measured from this trigger, keeping casts timerToBuff apart.
			timer = time + timerToBuff;
			state = ECharacterAnimationState.Special_Down;
			bSpecial = true;
		}
	
		Animate();
		
		// Walking pauses during the special until AnimEvt clears bSpecial.
		if( !bDead && !bSpecial )
		{
			Move();
			CheckMovementDirection();
		
			if(valOnPath > 0.999f)
			{
				LevelController.Instance().LootCity(lootingPower);
				Destroy( gameObject ); 
			}	
		}
		
	}
	
	void AnimEvt(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum){
		// An event value of 0 is the cast frame; any other value sets Move_Down and clears
		// bSpecial.
		if(frame.eventInt == 0)
		{
			SoundController.PlayAudioClip(buffClip);
			Collider[] cols = Physics.OverlapSphere( _transform.position, buffRadius );
			foreach( Collider co in cols ) {
				// Its own collider is excluded, so the shaman never speeds itself up.
				if( co.tag == "Enemy" && co != col ) {
					
					co.gameObject.AddComponent<PowerEnemySpeed>();
				}
			}
		}
		else
		{
			state = ECharacterAnimationState.Move_Down;
			bSpecial = false;
		}
 	}
}
