/*
 * Tower debuff that halves the tower's damage multiplier for 4 seconds and restores it on expiry,
 * showing a web effect parented to the tower.
 */
using UnityEngine;

public class PowerEnemyMageDebuff : ISpecialPower {
	
	ITower t;
	GameObject anim;
	tk2dAnimatedSprite sprite;
	Transform buff;
	
	float damageMod = 0.5f;
	protected override void Awake () {
		t = GetComponent(typeof(ITower)) as ITower;
		
		onSpecialPowerStart += SpecialPowerBegin;
		onSpecialPowerEnd += OnSpecialEnd;
		SetTimer(4.0f);
		base.Awake();
	}
	
	
	void Start () {
		buff = Instantiate(Resources.Load("Other/BuffWeb2", typeof(Transform)), transform.position, Quaternion.identity) as Transform;
		buff.parent = transform;
	}
	
	void SpecialPowerBegin(ISpecialPower p) {
		t.SetModiferDamagePercentage(damageMod);
	}
	void OnSpecialEnd(ISpecialPower p) {
		// Multiplying by the reciprocal, 2, cancels the halving applied at the start.
		t.SetModiferDamagePercentage(1.0f/damageMod);
		GameObject.Destroy(buff.gameObject);
	}
	
}
