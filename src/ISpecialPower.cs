/*
 * Timed effect component: subclasses register handlers, then base Awake fires the start event.
 * Update fires the update event each frame and, at the deadline set by SetTimer, the end event
 * before the component destroys itself.
 */
using UnityEngine;

public class ISpecialPower : MonoBehaviour {
	
	public 	delegate void OnSpecialPowerStart (ISpecialPower p);
	public 	delegate void OnSpecialPowerUpdate (ISpecialPower p);
	public 	delegate void OnSpecialPowerEnd	(ISpecialPower p);
	
	public OnSpecialPowerStart onSpecialPowerStart;
	public OnSpecialPowerUpdate onSpecialPowerUpdate;
	public OnSpecialPowerEnd onSpecialPowerEnd;
	
	float time;
	float timer;
	float powerDuration;
	protected virtual void Awake() {
		if(onSpecialPowerStart != null) {
			onSpecialPowerStart(this);
		}
	}
	
	protected void SetTimer(float t) {
		powerDuration = t;
		timer = time + powerDuration;
	}
	
	protected virtual void Update() {
		time += Time.deltaTime;
		if(onSpecialPowerUpdate != null) {
			onSpecialPowerUpdate(this);
		}
		if(time >= timer) {
			if(onSpecialPowerEnd != null) {
				onSpecialPowerEnd(this);
			}
			GameObject.Destroy(this);
		}
	}
	
	/// <summary>
	/// Moves the deadline to powerDuration seconds from now.
	/// </summary>
	public void ResetTimer() {
		timer = time + powerDuration;
	}
}
