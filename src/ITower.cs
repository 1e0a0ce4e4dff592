/*
 * Base tower behaviour. Stats come from GameData for the tower type and level and are merged with
 * accumulated modifiers into internalData, which sets range and fire rate. Each frame the tower
 * keeps or finds a target by its targeting mode. It calls Attack whenever the fire interval has
 * passed and a target exists; subclasses supply Attack. Upgrade and the SetModifer methods rebuild
 * internalData, so changes apply at once.
 */
using UnityEngine;

public class ITower : MonoBehaviour {
	
	public enum ETowerLevel {
		Base,
		Upgraded,
		Master
	}
	
	[System.Serializable]
	public class TowerAudioClips {
		public AudioClip clip_attack;
		public AudioClip clip_build;
		public AudioClip clip_sell;
		public AudioClip clip_upgrade;		
		
	}
	
	public string towerName;
	public ETowerLevel currentLevel;
	public ETowerType towerType;
	public ETargetingMode targetingMode;
	public bool bCanTargetFlyers;
	public ETowerState state;
	public tk2dAnimatedSprite anim;
	/// <summary>
	/// Effective stats after modifiers, read by targeting and the attack timer.
	/// </summary>
	public CTowerData internalData;
	protected float time;
	protected float timer;
	
	protected CTowerData towerData = new CTowerData();
	protected CTowerModifer towerModifer = new CTowerModifer();
	
	protected Transform target;
	protected ICharacter targetCharacter;		
	protected Vector3 targetLastPos;
	
	public Transform attackSlot;
	public TowerAudioClips audioClips;
	public bool bActive = true;
	protected void PlayClipAttack() {
		SoundController.PlayAudioClip(audioClips.clip_attack);
	}
	
	
	protected void PlayClipBuild() {
		SoundController.PlayAudioClip(audioClips.clip_build);
	}
	
	protected void PlayClipSell() {
		SoundController.PlayAudioClip(audioClips.clip_sell);
	}
	
	protected void PlayClipUpgrade() {
		SoundController.PlayAudioClip(audioClips.clip_upgrade);
	}
	
	protected virtual void Awake() {
		if(anim == null) {
		 	Debug.Log("Anim null");
			anim = GetComponentInChildren<tk2dAnimatedSprite>();
		}
		
		towerName = GameData.GetTowerFullData(towerType).name;
	}
	
	protected virtual void Start() {
		// Order matters: base stats load before modifiers merge, and the timer reads the merged
		// fire rate.
		UpdateTowerBaseStats();
		UpdateInternalData();
		UpdateAttackTimer();
		bActive = true;
		PlayAnimation();
	}
	
	public void UpdateInternalData() {
		internalData = towerData.AddModifers(towerModifer);
	}
	
	protected virtual void Update() {
		if(bActive) {
			time += Time.deltaTime;
			
			GetTowerTarget();
			if(target != null) {
				// Refreshed each frame a target exists, so it holds the last known position after
				// the target is lost.
				targetLastPos = target.position;
			}
			
			// A character is required as well as a transform, so a target whose ICharacter was
			// destroyed is not attacked.
			if(time >= timer && targetCharacter != null) {
				UpdateAttackTimer();
				Attack();
				state = ETowerState.Attack;
				PlayAnimation();
			}
			
		}
	}
	
	public void Upgrade() {
		if(currentLevel != ETowerLevel.Master) {
			// Steps Base to Upgraded to Master; at Master the call does nothing.
			currentLevel++;
			state = ETowerState.Idle;
			PlayAnimation();
			UpdateTowerBaseStats();
			UpdateInternalData();
			UpdateAttackTimer();
		}
	}
	
	protected virtual void UpdateTowerBaseStats() {
		towerData = GameData.GetTowerData(towerType, (int)currentLevel);
	}
	
	public void SetModiferDamage(float mod) {
		// Damage modifiers can be added or multiplied. A multiplier is undone by its reciprocal,
		// as the mage debuff does with 0.5 then 2.
		towerModifer.mod_dam += mod;
		UpdateInternalData();
	}
	public void SetModiferDamagePercentage(float mod) {
		towerModifer.mod_dam *= mod;
		UpdateInternalData();
	}
	
	public void SetModiferFireRate(float mod) {
		towerModifer.mod_fireRate += mod;
		UpdateInternalData();		
	}
	
	public void SetModiferRange(float r) {
		towerModifer.mod_range += r;
		UpdateInternalData();
	}
		
	protected void UpdateAttackTimer() {
		// E.g. a fire rate of 2 schedules the next attack 0.5 seconds from now.
		timer = time + ( 1.0f / internalData.fireRate);
	}
	
	protected virtual	void Attack() {
	}
	
	protected Transform GetTowerTarget() {
		
		// A current target is kept until it leaves range or its ICharacter is gone; a search runs
		// only on a frame with no target.
		if ( target == null) {
			switch (targetingMode) {
			case ETargetingMode.None:
				TargetHeurestic_None();
				break;
			case ETargetingMode.Armoured:
				TargetHeurestic_Armoured();
				break;
			case ETargetingMode.Resistant:
				TargetHeurestic_Resistant();
				break;
			case ETargetingMode.EliteHunter:
				TargetHeurestic_EliteHunter();
				break;
			}
			
		} else {
			if(!IsTargetInRange()) {
				target = null;
				targetCharacter = null;
			}
			
			if(targetCharacter == null) {
				target = null;
			}
		}
		return target;
	}
	
	/// <summary>
	/// Takes the first enemy in the overlap that has an ICharacter, skipping flyers unless the
	/// tower can target them.
	/// </summary>
	protected void TargetHeurestic_None() {
		bool bTargetFound = false;
		Collider[] cols = Physics.OverlapSphere(transform.position, internalData.range);
		foreach( Collider col in cols) {
			if(col.tag == "Enemy") {
				ICharacter c = col.GetComponent(typeof(ICharacter)) as ICharacter;
				if(c != null) {
					if(c.moveType == EMovementType.Flyer) {
						if(bCanTargetFlyers) {
							targetCharacter = c;
							target = col.transform;
							bTargetFound = true;
							break;
						}
					} else {
						targetCharacter = c;
						target = col.transform;
						bTargetFound = true;
						break;
					}
				}
			}
		}	
		
		
		if(!bTargetFound) {
			target = null;
			targetCharacter = null;
		}
	}
	
	protected void TargetHeurestic_Armoured() {
		ICharacter tmpCharacter = null;
		EResistValue val = EResistValue.None;
		bool bTargetFound = false;
		Collider[] cols = Physics.OverlapSphere(transform.position, internalData.range);
		foreach( Collider col in cols) {
			if(col.tag == "Enemy") {
				ICharacter c = col.GetComponent(typeof(ICharacter)) as ICharacter;
				if(c != null) {
					if(c.moveType == EMovementType.Flyer) {
						if(bCanTargetFlyers) {
							// With >=, later enemies of equal resistance replace earlier ones, so
							// the last of the most armoured wins.
							if(c.physicalResist >= val) {
								tmpCharacter = c;
								val = c.physicalResist;
							}
							bTargetFound = true;
						}
					} else {
						if(c.physicalResist >= val) {
							tmpCharacter = c;
							val = c.physicalResist;
						}
						bTargetFound = true;
					}
				
				}
			}
		}
		
		if(!bTargetFound) {
			target = null;
			targetCharacter = null;
		} else {
			target = tmpCharacter.transform;
			targetCharacter = tmpCharacter;
		}
		
	}
	/// <summary>
	/// Same selection as TargetHeurestic_Armoured, ranked by magicalResist.
	/// </summary>
	protected void TargetHeurestic_Resistant() {
		ICharacter tmpCharacter = null;
		EResistValue val = EResistValue.None;
		bool bTargetFound = false;
		Collider[] cols = Physics.OverlapSphere(transform.position, internalData.range);
		foreach( Collider col in cols) {
			if(col.tag == "Enemy") {
				ICharacter c = col.GetComponent(typeof(ICharacter)) as ICharacter;
				if(c != null) {
					if(c.moveType == EMovementType.Flyer) {
						if(bCanTargetFlyers) {
							if(c.magicalResist >= val) {
								tmpCharacter = c;
								val = c.magicalResist;
							}
							bTargetFound = true;
						}
					} else {
						if(c.magicalResist >= val) {
							tmpCharacter = c;
							val = c.magicalResist;
						}
						bTargetFound = true;
					}
				
				}
			}
		}
		
		if(!bTargetFound) {
			target = null;
			targetCharacter = null;
		} else {
			target = tmpCharacter.transform;
			targetCharacter = tmpCharacter;
		}
	}
		
	/// <summary>
	/// Starts from the first enemy found and switches to each elite seen, so the last elite wins,
	/// else the first enemy. moveType and bCanTargetFlyers are not checked here.
	/// </summary>
	protected void TargetHeurestic_EliteHunter() {
		ICharacter tmpCharacter = null;
		bool bTargetFound = false;
		Collider[] cols = Physics.OverlapSphere(transform.position, internalData.range);
		foreach( Collider col in cols) {
			if(col.tag == "Enemy") {
				ICharacter c = col.GetComponent(typeof(ICharacter)) as ICharacter;
				if(c != null) {
					if(tmpCharacter == null) {
						tmpCharacter = c;
						target = col.transform;
						targetCharacter = c;
					}
					if(c.bElite) {
						tmpCharacter = c;
						targetCharacter = c;
						target = col.transform;
					}
					bTargetFound = true;
				}
			}
		}
		
		if(!bTargetFound) {
			target = null;
			targetCharacter = null;
		}
		
	}
		
	protected bool IsTargetInRange() {
		// A target exactly at the range counts as out of range.
		if(Vector3.Distance(transform.position, target.position) >= internalData.range) {
			return false;
		}
		return true;
	}
	
	
	
	protected virtual void PlayAnimation() {
			if(anim != null) {
				// Builds the clip from level prefix plus state, e.g. Upgraded and Attack play
				// "Upgraded_Attack".
				string clipName = string.Empty;
				switch(currentLevel) {
					case ETowerLevel.Base:
						clipName += "Base_";
						break;
					case ETowerLevel.Upgraded:
						clipName += "Upgraded_";
						break;
					case ETowerLevel.Master:
						clipName += "Master_";
						break;
				}
			
				switch(state) {
					case ETowerState.Idle:
						clipName += "Idle";
						break;
					case ETowerState.Attack:
						clipName += "Attack";
						break;
					case ETowerState.Special:
						clipName += "Special";
						break;
				}
				anim.Play(clipName);
			}
	}
}
