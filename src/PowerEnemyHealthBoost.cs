/*
 * Enemy buff that heals its character by HealthBoost every frame for 5 seconds, capped at maximum
 * health by SetModHealth, while a horn effect is shown.
 */
using UnityEngine;

public class PowerEnemyHealthBoost : ISpecialPower {
	
	ICharacter t;
	GameObject runeAnim;
	tk2dAnimatedSprite sprite;
	Transform buff;
	
	float HealthBoost = 0.05f;
	protected override void Awake () {
		t = GetComponent(typeof(ICharacter)) as ICharacter;
		
		onSpecialPowerStart += OnSpecialStart;
		onSpecialPowerUpdate += OnSpecialUpdate;
		onSpecialPowerEnd += OnSpecialEnd;
		SetTimer(5.0f);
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
			// Applied per frame, not per second, so total healing grows with frame rate.
			t.SetModHealth(HealthBoost);
		}
	}
	void OnSpecialEnd(ISpecialPower p) {
		GameObject.Destroy(buff.gameObject);
	}
	
}
