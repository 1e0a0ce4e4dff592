/*
 * Twenty-four enemy kinds, numbered 0 (Goblin) to 23 (Wight) in the order listed.
 */
using UnityEngine;

public enum EEnemyType {
	Goblin,
	Goblin_Flyer,
	Goblin_Racer,
	Ogre_Shaman,
	Orc,
	Troll,
	Bat,
	Bug,
	Scorpion,
	Spider,
	Spider_Queen,
	Worm,
	Banshee,
	Ghoul,
	Mummy,
	Skeleton,
	Vampire_Bat,
	Zombie,
	Demon,
	Horror,
	Mage,
	Reaper,
	Spectre,
	Wight
}
