using UnityEngine;

public class PowerFlameBase : ISpecialPower {
	
	ICharacter t;
	
	/// <summary>
	/// Burn damage per second, dealt a frame's share at a time for 3 seconds.
	/// </summary>
	float burnDamage = 2.0f;
	protected override void Awake () {
		t = GetComponent(typeof(ICharacter)) as ICharacter;
		
		onSpecialPowerUpdate += OnSpecialUpdate;
		SetTimer(3.0f);
		base.Awake();
	}
	
	void OnSpecialUpdate(ISpecialPower p) {
		if(t != null) {
			t.Damage(new CDamageEvent(burnDamage * Time.deltaTime, EDamageType.Magic));
		}
	}
	
}
