/*
 * Drives a flamethrower tower that attacks on every frame it has a target, with no fire-rate
 * timer. Each Update first runs Attack, which sphere-casts along the flame particle's forward axis
 * and damages every enemy-tagged collider in range by a per-second amount scaled by the frame
 * time. It then picks one of twelve turret sprites from the target's direction, aims the particle
 * emitter and feeds it. Start must run first, since it caches the particle system, the transforms
 * and the sprite ids that Update indexes.
 */
using UnityEngine;

public class TowerMachinery_Flamer : ITower 
{
	ParticleSystem _particle;
	Transform _tParticle;
	Transform _transform;
	
	float angle;
	int frame;
	int prevFrame;
	int[] ids = new int[12];	
	
	public tk2dSprite front;	
	public int nHits;
	
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		_particle = GetComponentInChildren<ParticleSystem>();
		_tParticle = _particle.transform;
		_transform = transform;
		
		base.Start();
		anim.Play();
		
		// init the ids
		for (int i = 0; i < 12; i++)
		{
			// Builds two-digit names, so i = 3 gives flamethrower_attack_03 and i = 11 gives
			// flamethrower_attack_11, and ids[i] holds the sprite for frame i.
			string name = "flamethrower_attack_";
			if (i < 10)
				name += 0;
			name += i;

			ids[i] = anim.GetSpriteIdByName(name);
		}
	}

	//-----------------------------------------------------------------------------
	protected override void UpdateTowerBaseStats()
	{
		base.UpdateTowerBaseStats();
		
		switch (currentLevel)
		{
			case ETowerLevel.Base:
				Debug.Log("Level 1");
				break;
			case ETowerLevel.Upgraded:
				Debug.Log("Level 2");
				break;
			case ETowerLevel.Master:
				Debug.Log("Level 3");
				break;
		}
	}

	//-----------------------------------------------------------------------------
	protected override void Update()
	{
		if (bActive)
		{
			time += Time.deltaTime;
			GetTowerTarget();
			
			if (target != null)
			{			
				// Attack runs before LookAt below, so its cast uses the aim set on the previous
				// frame.
				Attack();
				
				Vector3 dir = target.position;
				dir.z = attackSlot.position.z;
				dir -= attackSlot.position;
				angle = Vector3.Angle(Vector3.down, dir);
				// Rounds the angle from straight down to the nearest 30 degrees: 70 degrees gives
				// (70 + 15) / 30 = 2.83, so frame 2, and angles 0 to 180 give frames 0 to 6.
				frame = (int)((angle + (30f / 2f)) / 30f);
				
				if (frame != prevFrame)
				{
					// Vector3.Angle has no sign, so for a target left of the tower frames 1 to 5
					// are swapped for the mirrored sprites 11 down to 7, while frames 0 and 6 stay
					// as they are.
					if (target.position.x < _transform.position.x)
					{
						switch (frame)
						{
							case 5: frame = 7; break;
							case 4: frame = 8; break;
							case 3: frame = 9; break;
							case 2: frame = 10; break;
							case 1: frame = 11; break;
						}
					}
						
					prevFrame = frame;
					anim.spriteId = ids[frame];
				}

				_tParticle.LookAt(target);

				if (!_particle.isPlaying)
					_particle.Play();
				
				_particle.emissionRate = 20;				
			}
			else
			{
				_particle.emissionRate = 0;
			}
		}
	}
	
	//-----------------------------------------------------------------------------
	protected override void Attack()
	{
		nHits = 0;
		// The roll is a per-second amount: a roll of 15 in a 0.02 s frame puts 0.3 in the event,
		// and with skills 33 and 32 both unlocked that becomes 0.3 × 1.33 × 1.11 ≈ 0.44.
		float dam = Random.Range(internalData.damage_Min, internalData.damage_Max);
		
		CDamageEvent evt = new CDamageEvent(dam * Time.deltaTime, internalData.damageType);
		
		if (GameData.GetSkillByID(33).bUnlocked)
			evt.dam *= 1.33f;
		
		if (GameData.GetSkillByID(32).bUnlocked)
			evt.dam *= 1.11f;
		
		// A 5 in 1000 chance per call to multiply this frame's damage by 5.
		if (Random.Range(0f, 1000f) < 5)
			evt.dam *= 5;
								
		RaycastHit[] hits = Physics.SphereCastAll(_tParticle.position, 0.5f, 
			_tParticle.forward, internalData.range);
		
		foreach (RaycastHit h in hits)
		{
			// nHits counts every enemy-tagged hit, including colliders without an ICharacter, and
			// every damaged enemy receives the same event.
			if (h.collider.tag == "Enemy")
			{
				nHits++;
				ICharacter ch = h.collider.GetComponent(typeof(ICharacter)) as ICharacter;
				
				if (ch != null)
					ch.Damage(evt);								
			}		
		}		
	}
	

	//-----------------------------------------------------------------------------
	ParticleSystem GetParticleSystem()
	{
		if (_particle == null)
			_particle = GetComponentInChildren<ParticleSystem>();
		return _particle;
	}
}
