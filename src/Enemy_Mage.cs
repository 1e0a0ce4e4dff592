/*
 * Enemy that walks its path and, every timerToBuff seconds, stops to play a special animation. An
 * event frame in that animation boosts the health of nearby enemies and debuffs nearby towers. A
 * later event frame resumes movement. Reaching the path's end loots the city and destroys the
 * mage.
 */
using UnityEngine;

public class Enemy_Mage : ICharacter
{
	float time, timer;
	bool bSpecial;
	public float timerToBuff = 8;
	public float buffRadius = 10;
	public AudioClip buffClip;
	Collider col;
	
	protected override void Awake()
	{
		base.Awake();
		time = 0;
		timer = 0;
		// The first special starts timerToBuff seconds after spawn; 8 s with the defaults.
		timer = time + timerToBuff;
		anim.animationEventDelegate += new tk2dAnimatedSprite.AnimationEventDelegate(AnimEvt);	
		col = collider;		
	}
	
	protected override void Update()
	{
		time += Time.deltaTime;
		if(time >= timer)
		{
			// The next special is scheduled from the current time, so specials are spaced by
			// timerToBuff measured from each trigger.
			timer = time + timerToBuff;
			state = ECharacterAnimationState.Special_Down;
			bSpecial = true;
		}
	
		Animate();
		
		// Movement pauses while bSpecial is set, and only AnimEvt clears it.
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
		// An event value of 0 is the cast frame; any other value ends the special by setting
		// Move_Down and clearing bSpecial.
		if(frame.eventInt == 0)
		{
			SoundController.PlayAudioClip(buffClip);
			Collider[] cols = Physics.OverlapSphere( _transform.position, buffRadius );
			foreach( Collider co in cols ) {
				// The mage's own collider is skipped so it does not buff itself. Every cast adds
				// another component, even to targets that already have one.
				if( co.tag == "Enemy" && co != col) {
					
					co.gameObject.AddComponent<PowerEnemyHealthBoost>();
				}
				
				if( co.tag == "Tower" ) {
					
					co.gameObject.AddComponent<PowerEnemyMageDebuff>();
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
