/*
 * Serializable tower stats, with helpers that return independent copies for per-tower use.
 */
using UnityEngine;

[System.Serializable]
public class CTowerData {
	public float fireRate = 1.0f;
	public float damage_Min = 1.0f;
	public float damage_Max = 2.0f;
	public float range = 4.0f;
	public int cost;
	public EStatValue valueDamage;
	public EStatValue valueRange;
	public EStatValue valueAttSpeed;
	
	public EDamageType damageType;
	public string powerName = string.Empty;

	public CTowerData GetTowerCopy()
	{
		// MemberwiseClone makes a shallow copy, so changing a copy's numeric fields leaves this
		// instance untouched.
		return (CTowerData)MemberwiseClone();
	}
	/// <summary>
	/// Returns a new copy with damage min/max, fire rate and range multiplied; cost, stat values
	/// and damage type carry over unchanged.
	/// </summary>
	public CTowerData AddModifers(CTowerModifer mod)
	{
		CTowerData data = (CTowerData)MemberwiseClone();
		
		data.damage_Min *= mod.mod_dam;
		data.damage_Max *= mod.mod_dam;
		data.fireRate *= mod.mod_fireRate;
		data.range *= mod.mod_range;
		
		return data;
	}
}
