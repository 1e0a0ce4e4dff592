/*
 * Two movement kinds: Walker, numbered 0, and Flyer, numbered 1.
 */
using UnityEngine;

public enum EMovementType {
	Walker,
	Flyer
}
