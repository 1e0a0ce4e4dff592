/*
 * Carries a damage amount and type from an attack to a character; AddPower marks the event as
 * carrying a named special power.
 */
using UnityEngine;

public class CDamageEvent {
	public float dam;
	public EDamageType type;
	public bool bSpecialPower;
	public string powerName = string.Empty;
	public CDamageEvent( float damage, EDamageType dtype ) {
		dam = damage;
		type = dtype;
	}
	
	public void AddPower(string name)
	{
		bSpecialPower = true;
		powerName = name;
	}

	public override string ToString ()
	{
		return type + "  Damage :" + dam;
	}
}
