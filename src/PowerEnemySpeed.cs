/*
 * Enemy buff that speeds its character by a factor of 1.35 for 3 seconds while a horn effect is
 * shown.
 */
using UnityEngine;

public class PowerEnemySpeed : ISpecialPower {
	
	ICharacter t;
	GameObject runeAnim;
	tk2dAnimatedSprite sprite;
	Transform buff;
	
	float speedMod = 1.35f;
	protected override void Awake () {
		t = GetComponent(typeof(ICharacter)) as ICharacter;
		
		onSpecialPowerStart += OnSpecialStart;
		onSpecialPowerUpdate += OnSpecialUpdate;
		onSpecialPowerEnd += OnSpecialEnd;
		SetTimer(3.0f);
		base.Awake();
	}
	
	
	void Start () {
		buff = Instantiate(Resources.Load("Other/BuffHorn", typeof(Transform)), transform.position, Quaternion.identity) as Transform;
		buff.parent = transform;
	}
	
	void OnSpecialStart(ISpecialPower p) {
	}
	
	void OnSpecialUpdate(ISpecialPower p) {
		if(t != null) {
			// Reapplied every frame because Move resets the modifier; SetModSpeed ignores it while
			// a slower modifier is in effect.
			t.SetModSpeed(speedMod);
		}
	}
	void OnSpecialEnd(ISpecialPower p) {
		GameObject.Destroy(buff.gameObject);
	}
	
}
