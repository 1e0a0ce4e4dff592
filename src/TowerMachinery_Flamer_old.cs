/*
 * Drives a flamethrower tower that attacks on every frame a target exists, with no fire-rate
 * timer, and sets a front sprite to match the tower's level. Update calls Attack, which scales a
 * rolled per-second damage by the frame time and sphere-casts it along the flame's forward axis
 * onto enemies within range. It then chooses one of twelve turret sprites from the target's
 * direction and points the particle emitter at it. Start caches the particle system, the level
 * sprite ids and the twelve attack frame ids before anything reads them.
 */
using UnityEngine;

public class TowerMachinery_Flamer_old : ITower 
{
	ParticleSystem _particle;
	public tk2dSprite front;
	
	Transform _tParticle;
	public int nHits;
	float angle;
	int frame;
	int prevFrame;
	int[] ids = new int[12];	
	int id_front0;
	int id_front1;
	int id_front2;
	
	Transform _transform;
	
	//-----------------------------------------------------------------------------
	protected override void Start()
	{
		_particle = GetComponentInChildren<ParticleSystem>();
		_tParticle = _particle.transform;
		_transform = transform;
		
		// UpdateTowerBaseStats puts these ids on the front sprite, so they need to be looked up
		// before it runs.
		id_front0 = front.GetSpriteIdByName("base1");
		id_front1 = front.GetSpriteIdByName("base2");
		id_front2 = front.GetSpriteIdByName("base3");
		
		base.Start();
		anim.Play();
		
		// init the ids
		for (int i = 0; i < 12; i++)
		{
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
				front.spriteId = id_front0;
				break;
			case ETowerLevel.Upgraded:
				front.spriteId = id_front1;
				break;
			case ETowerLevel.Master:
				front.spriteId = id_front2;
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
				Attack();
								
				Vector3 dir = target.position;
				dir.z = attackSlot.position.z;
				dir -= attackSlot.position;
				angle = Vector3.Angle(Vector3.down, dir);
				// Nearest 30 degree step of the angle from straight down: 100 degrees gives (100 +
				// 15) / 30 = 3.83, so frame 3, and the results run from 0 to 6.
				frame = (int)((angle + (30f / 2f)) / 30f);
				
				if (frame != prevFrame)
				{
					// The angle is unsigned, so targets on the left remap frames 1 to 5 onto the
					// mirrored sprites 11 down to 7.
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
				_particle.emissionRate = 0;
		
		}
	}
	
	//-----------------------------------------------------------------------------
	protected override void Attack()
	{
		nHits = 0;
		// Scaled by the frame time because this runs every frame while firing: a roll of 20 at 60
		// fps gives about 0.33 per frame, or 20 per second.
		float dam = Random.Range(internalData.damage_Min, 
			internalData.damage_Max) * Time.deltaTime;
		
		CDamageEvent evt = new CDamageEvent(dam, internalData.damageType);
		
		if (GameData.GetSkillByID(33).bUnlocked)
			evt.dam *= 1.33f;
		
		if (GameData.GetSkillByID(32).bUnlocked)
			evt.dam *= 1.11f;
		
		// About one call in 200 deals five times the damage.
		if (Random.Range(0f, 1000f) < 5)
			evt.dam *= 5;
								
		RaycastHit[] hits = Physics.SphereCastAll(_tParticle.position, 0.5f, 
			_tParticle.forward, internalData.range);
		
		foreach (RaycastHit h in hits)
		{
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
