using UnityEngine;

/// <summary>
/// A stat as shown on the info panel, 1 to 5 (VERY LOW to VERY HIGH).
/// </summary>
public enum EStatValue {
	VeryLow = 1,
	Low = 2,
	Normal = 3,
	High = 4,
	VeryHigh = 5
}
