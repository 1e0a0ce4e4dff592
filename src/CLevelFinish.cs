/*
 * Serializable per-level record of a name, a finished flag, a star count and an id.
 */
using UnityEngine;

[System.Serializable]
public class CLevelFinish {
	public string name;
	public bool bFinished= false;
	public int starsBase = 0;
	public int id = -1;
	public CLevelFinish()
	{
		
	}
}
