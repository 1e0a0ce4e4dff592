/*
 * Three tower states; Idle is 0 and so the default value.
 */
using UnityEngine;

public enum ETowerState {
	Idle,
	Attack,
	Special
}
