using UnityEngine;

/// <summary>
/// From no resist to the strongest; a reduced resist is the value one step lower.
/// </summary>
public enum EResistValue {
	None,
	Light,
	Medium,
	Heavy,
	Impossible
}
