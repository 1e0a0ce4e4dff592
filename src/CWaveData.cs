/*
 * Serializable wave layout: each Wave has a timer, an elite flag, a completion flag and a list of
 * SubWaves.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CWaveData {
	[Serializable]
	public class Wave {
		public List<SubWave> subWaves;
		public float timer = 0;
		public bool bEliteWave;
		public bool bCompleted = false;
	}
	
	/// <summary>
	/// Each SubWave groups an enemy type, a path id, a count, a delay and a frequency.
	/// </summary>
	[Serializable]
	public class SubWave {
		public float delay = 0;
		public EEnemyType type;
		public string pathID = string.Empty;
		public int howMuch = 1;
		public float frequency = 1.0f;
	}
}
