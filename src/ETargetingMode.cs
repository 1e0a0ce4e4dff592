/*
 * Four targeting modes; None is 0 and so the default value.
 */
using UnityEngine;

public enum ETargetingMode {
	None,
	Armoured,
	Resistant,
	EliteHunter
}
