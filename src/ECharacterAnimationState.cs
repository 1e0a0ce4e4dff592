/*
 * Four animation states a character can be in, the last being Dead.
 */
using UnityEngine;

public enum ECharacterAnimationState {
	Move_Down,
	Move_Up,
	Special_Down,
	Dead
}
