using UnityEngine;

public class PowerSkillHorn : ISpecialPower {
	
	ITower t;
	Transform buff;
	
	/// <summary>
	/// Fire rate is raised additively by 0.1 for 5 seconds and the same amount is taken back at
	/// the end.
	/// </summary>
	float speedMod = 0.1f;
	protected override void Awake () {
		t = GetComponent(typeof(ITower)) as ITower;
		
		onSpecialPowerStart += SpecialPowerBegin;
		onSpecialPowerEnd += OnSpecialEnd;
		SetTimer(5.0f);
		base.Awake();
	}
	
	
	void Start () {
		buff = Instantiate(Resources.Load("Other/BuffHorn", typeof(Transform)), transform.position, Quaternion.identity) as Transform;
		buff.parent = transform;
	}
	
	void SpecialPowerBegin(ISpecialPower p) {
		t.SetModiferFireRate(speedMod);
	}
	void OnSpecialEnd(ISpecialPower p) {
		t.SetModiferFireRate(-speedMod);
		GameObject.Destroy(buff.gameObject);
	}
	
}
