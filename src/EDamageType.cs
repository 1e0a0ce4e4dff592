/*
 * Three damage kinds, Physical, Magic and Other, numbered 0 to 2.
 */
using UnityEngine;

public enum EDamageType {
	Physical,
	Magic,
	Other
}
