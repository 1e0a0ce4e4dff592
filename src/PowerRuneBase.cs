using UnityEngine;

public class PowerRuneBase : ISpecialPower {
	
	ICharacter t;
	CDamageEvent dam;
	
	/// <summary>
	/// The event given by SetDam is dealt on every update while the rune lasts, so a hammer hit
	/// scaled by the frame time adds up to about its full roll over the one second.
	/// </summary>
	protected override void Awake () {
		t = GetComponent(typeof(ICharacter)) as ICharacter;
		
		onSpecialPowerUpdate += OnSpecialUpdate;
		SetTimer(1.0f);
		base.Awake();
	}
	
	public void SetDam(CDamageEvent d) {
		dam = d;
	}
	
	void OnSpecialUpdate(ISpecialPower p) {
		if(t != null) {
			t.Damage(dam);
		}
	}
	
}
