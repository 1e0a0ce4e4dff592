using UnityEngine;

public class PowerEnemyQueenDebuff : ISpecialPower {
	
	ITower t;
	GameObject anim;
	tk2dAnimatedSprite sprite;
	Transform buff;
	
	/// <summary>
	/// Fire rate is lowered additively by 0.65 and the same amount is added back at the end.
	/// </summary>
	float speedMod = -0.65f;
	protected override void Awake () {
		t = GetComponent(typeof(ITower)) as ITower;
		
		onSpecialPowerStart += SpecialPowerBegin;
		onSpecialPowerEnd += OnSpecialEnd;
		SetTimer(4.0f);
		base.Awake();
	}
	
	
	void Start () {
		buff = Instantiate(Resources.Load("Other/BuffWeb", typeof(Transform)), transform.position, Quaternion.identity) as Transform;
		buff.parent = transform;
	}
	
	void SpecialPowerBegin(ISpecialPower p) {
		// The fire rate must stay above zero while this applies, since the attack interval is 1
		// divided by it: a second debuff on the same tower does not stack.
		if(GetComponents<PowerEnemyQueenDebuff>().Length > 1) speedMod = 0;
		t.SetModiferFireRate(speedMod);
	}
	void OnSpecialEnd(ISpecialPower p) {
		t.SetModiferFireRate(-speedMod);
		GameObject.Destroy(buff.gameObject);
	}
	
}
