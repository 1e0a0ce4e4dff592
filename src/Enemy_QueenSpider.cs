/*
 * Enemy that walks its path and every timerToBuff seconds stops to play a special animation. The
 * cast event frame adds a PowerEnemyQueenDebuff to each Tower-tagged collider within buffRadius. A
 * different event value resumes movement. Reaching the path's end loots the city and destroys the
 * spider.
 */
using UnityEngine;

public class Enemy_QueenSpider : ICharacter
{
	float time, timer;
	bool bSpecial;
	public float timerToBuff = 8;
	public float buffRadius = 5;
	public AudioClip buffClip;
	
	protected override void Awake()
	{
		base.Awake();
		time = 0;
		timer = 0;
		// The first special happens timerToBuff seconds after spawn.
		timer = time + timerToBuff;
		anim.animationEventDelegate += new tk2dAnimatedSprite.AnimationEventDelegate(AnimEvt);	
	}
	
	protected override void Update()
	{
		time += Time.deltaTime;
		if(time >= timer)
		{
			// Rescheduling from the current time keeps casts timerToBuff apart.
			timer = time + timerToBuff;
			state = ECharacterAnimationState.Special_Down;
			bSpecial = true;
		}
		Animate();
		// While bSpecial is set, the spider stays in place until AnimEvt clears it.
		if( !bDead && !bSpecial)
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
		// An event value of 0 casts; any other value returns to Move_Down and ends the pause.
		if(frame.eventInt == 0)
		{
			SoundController.PlayAudioClip(buffClip);
			Collider[] cols = Physics.OverlapSphere( _transform.position, buffRadius );
			foreach( Collider col in cols ) {
				if( col.tag == "Tower" ) {
					
					col.gameObject.AddComponent<PowerEnemyQueenDebuff>();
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
