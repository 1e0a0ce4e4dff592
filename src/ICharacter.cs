/*
 * Moves an enemy along a named iTweenPath, flips and plays its tk2d animation by direction, and
 * applies resisted damage until it dies or reaches the path end. Awake registers the monster with
 * LevelController and OnDestroy unregisters it. Finishing the path loots the city, and death pays
 * money. Special powers change it through the SetMod methods.
 */
using UnityEngine;

public class ICharacter : MonoBehaviour {
	public string characterName;
	public float moveSpeed = 1.0f;
	public float health = 10.0f;
	public int moneyWorth = 1;
	public int lootingPower = 1;
	public bool bElite;
	public float size = 1.0f;
	protected float mod_Speed = 1.0f;
	
	public string pathName = string.Empty;
	
	/// <summary>
	/// -1 until a path is read. Progress is a 0..1 fraction of the path, so speeds are divided by
	/// this length.
	/// </summary>
	protected float pathLength = -1.0f;
	public EMovementType moveType;
	public EResistValue physicalResist;
	public EResistValue magicalResist;
	protected bool mod_ReducePResist;
	protected bool mod_ReduceMResist;
	/// <summary>
	/// Offset within a 0.25-radius circle, picked once in Awake, so monsters on one path do not
	/// overlap exactly.
	/// </summary>
	Vector3 randPos = Vector3.zero;
	float maxHP;
	
	protected float valOnPath;
	protected float internalSpeed;
	protected Transform _transform;
	protected tk2dAnimatedSprite anim;
	Vector3 prevPos;
	Vector3 orgScale;
	Vector3 orgScaleMirror;
	protected bool bDead;
	bool bMoveRight = true;
	protected	ECharacterAnimationState state;
	protected ECharacterAnimationState prevState;
	LifeBarController lifeBar;
	
	public void SetPath(string pname) {
		pathName = pname;
		pathLength = iTweenPath.GetPathLength(pathName);	
	}

	protected virtual void Awake() {
		pathLength = iTweenPath.GetPathLength(pathName);
		anim = GetComponentInChildren<tk2dAnimatedSprite>();
		orgScale = anim.scale;
		orgScaleMirror = orgScale;
		orgScaleMirror.x = -1 * orgScaleMirror.x;
		randPos = (Vector3)Random.insideUnitCircle * 0.25f;
		_transform = transform;
		lifeBar = Instantiate(Resources.Load("Other/LifeBar",typeof(LifeBarController)), _transform.position, Quaternion.identity) as LifeBarController;
		maxHP = health;
		lifeBar.transform.parent = _transform;
		LevelController.AddMonster();
	}
	
	protected virtual void Start() {
		lifeBar.SetFactor(size);
	}
	
	void OnDestroy() {
		LevelController.RemoveMonster();
	}
		
	protected virtual void Update () {
		Animate();
		if(!bDead) {
			Move();
			CheckMovementDirection();
			// Move clamps progress to 1, so this fires at the path end; the object is destroyed
			// with no money paid.
			if(valOnPath > 0.999f) {
				LevelController.Instance().LootCity(lootingPower);
				GameObject.Destroy(gameObject);
			}
		}
	}
	
	protected void Animate() {
		if(bMoveRight) {
			anim.scale = orgScale;
		} else {
			anim.scale = orgScaleMirror;
		}
		
		// Clips play only on a state change. Move_Up has no case, so it is recorded but the
		// previous clip keeps playing.
		if(state != prevState) {
			prevState = state;
			switch(state) {
				case ECharacterAnimationState.Move_Down:
					anim.Play(characterName + "_Move_Down");
				break;
				case ECharacterAnimationState.Special_Down:
					anim.Play(characterName + "_Special");
				break;
				case ECharacterAnimationState.Dead:
					anim.Play(characterName + "_Death");                 
                break;
			}			
		}	
	}

	protected void CheckMovementDirection() {
		if(_transform.position.y > prevPos.y) {
			state = ECharacterAnimationState.Move_Up;
		} else {
			state = ECharacterAnimationState.Move_Down;
		}
			
		if(_transform.position.x > prevPos.x) {
			bMoveRight = true;
		} else {
			bMoveRight = false;
		}
			
		prevPos = _transform.position;
		
	}
	
	public Vector3 AproxPosInTime(float timeFromNow) {
		// Same speed as Move, extrapolated linearly and not clamped.
		float value = valOnPath + ( moveSpeed * mod_Speed / pathLength) * timeFromNow;
		return iTweenPath.GetPointOnPath(pathName,value);
	}
	
	protected virtual void Move() {
		// Fraction of the path per second, e.g. moveSpeed 2 on a path of length 20 gives 0.1, ten
		// seconds end to end.
		internalSpeed = moveSpeed * mod_Speed / pathLength;
		valOnPath += internalSpeed * Time.deltaTime;
		valOnPath = Mathf.Clamp01(valOnPath);
		Vector3 newPosition = iTweenPath.GetPointOnPath(pathName,valOnPath);
		newPosition.z += newPosition.y * 0.01f;
		_transform.position = newPosition + randPos;
		// The modifier lasts one frame, so speed effects must call SetModSpeed every frame.
		mod_Speed = 1.0f;
	}
	
	float GetResistModifer(EResistValue val) {
		switch(val) {
		case EResistValue.None:
			return 1;
		case EResistValue.Light:
			return 0.8f;
		case EResistValue.Medium:
			return 0.6f;
		case EResistValue.Heavy:
			return 0.3f;
		case EResistValue.Impossible:
			return 0.1f;
		}
		return 1;
	}
	
	public virtual void SetModSpeed(float val) {
		// The lowest value wins; a value above 1 is taken only when nothing else applied this
		// frame, e.g. 0.5 then 1.35 keeps 0.5.
		if(val < mod_Speed || mod_Speed == 1.0f) {
			mod_Speed = val;
		}
	}
	
	public virtual void SetModPhysRes(bool b) {
		mod_ReducePResist = b;
	}
	public virtual void SetModMagicRes(bool b) {
		mod_ReduceMResist = b;
		
	}
	public virtual void SetModHealth(float val) {
		print(health + " " + val );
		health += val;
		if(health > maxHP) {
			health = maxHP;
		}
	}
	
	
	public virtual void Damage(CDamageEvent dam) {
		if(bDead) return;
		float resMod = 1.0f;
		switch ( dam.type) {
		case EDamageType.Magic:
			// Reduced resistance looks up the enum value one step below; a value matching no case
			// gives 1.
			resMod = mod_ReduceMResist ? GetResistModifer(magicalResist -1) : GetResistModifer( magicalResist);
			break;
		case EDamageType.Physical:
			resMod = mod_ReducePResist ? GetResistModifer(physicalResist -1) : GetResistModifer(physicalResist);
			break;
		}
		// E.g. 10 physical damage against Medium resistance removes 6 health.
		health -= dam.dam * resMod;
		lifeBar.SetHealth(health / maxHP);
		if(health <= 0) {
			LevelController.Instance().MoneyAdd(moneyWorth);
			bDead = true;
			state = ECharacterAnimationState.Dead;
			// Plays the death clip now, because Update stops once this component is destroyed
			// below; the object goes 1.3 seconds later.
			Animate();
			GameObject.Destroy(gameObject, 1.3f);
			foreach(ISpecialPower sp in GetComponents<ISpecialPower>()) {
				GameObject.Destroy(sp);
			}
			GameObject.Destroy(this);
		}
		
	}
	
	public tk2dAnimatedSprite GetAnimation() {
		return anim;
	}
}
