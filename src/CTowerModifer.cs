/*
 * Multipliers used by CTowerData.AddModifers; the defaults of 1 leave every stat unchanged.
 */
using UnityEngine;

public class CTowerModifer {
	public float mod_dam = 1;
	public float mod_range = 1;
	public float mod_fireRate = 1;
	
}
