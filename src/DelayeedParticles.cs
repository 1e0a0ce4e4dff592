/*
 * Holds back all child particle emitters, then starts them again with a staggered delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DelayeedParticles : MonoBehaviour {

	public float timer = 0;
	public float random = 0;
	
	// Use this for initialization
	IEnumerator Start () {
		// Emission is switched off at once, so nothing emits during the timer delay.
		foreach(ParticleEmitter part in GetComponentsInChildren<ParticleEmitter>())
		{
			part.emit = false;
		}
		yield return new WaitForSeconds(timer);	

		foreach(ParticleEmitter part in GetComponentsInChildren<ParticleEmitter>())
		{
			// Each emitter gets its own coroutine and a random 0..random delay, so they start at
			// different moments.
			StartCoroutine(Part(part));
		}
	}
	
	IEnumerator Part(ParticleEmitter e)
	{
		yield return new WaitForSeconds(Random.Range(0.0f,random));	
		e.emit = true;
	}
	
}
