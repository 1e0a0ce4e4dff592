/*
 * Ten tower types, numbered 0 to 9, two for each name prefix.
 */
using UnityEngine;

public enum ETowerType {
	Scout_Axe,
	Scout_Streamer,
	Hammer_Base,
	Hammer_Big,
	Mortar_Base,
	Mortar_Reapeter,
	Machinery_Forge,
	Machinery_Flamer,
	Rifle_Bunker,
	Rifle_Sniper
}
