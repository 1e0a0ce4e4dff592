/*
 * Drives a skill button that drops into view, becomes usable, and on touch release hands itself to
 * SkillController. UseSkill lifts it away for a cooldown of timer seconds before dropping it back.
 * Touches arrive through the TouchZone delegates set in Awake.
 */
using UnityEngine;
using System.Collections;

public class ISkill : MonoBehaviour {
	
	public AudioClip clip_use;
	public AudioClip clip_click;
	
	/// <summary>
	/// Static, so every skill shares it; set on any touch end, active or not.
	/// </summary>
	public static bool isSkillReady = false;
	
	TouchZone zone;
	public float timer = 0;
	bool bActiveSkill;
	public GameObject glow;
		
	void Awake() {
		zone = GetComponent(typeof(TouchZone)) as TouchZone;
		zone.onTouchBegin = OnTouchBegin;
		zone.onTouchEnd = OnTouchEnd;
		glow.transform.localScale = Vector3.one * 0.001f;
	}
	
	protected virtual void Start() {
		ShowSkill();
	}
	
	void OnTouchBegin(TouchZone z) {
		if(bActiveSkill) {	
			SoundController.PlayAudioClip(clip_click);
			OnSkillClick();
		}
	}
	void OnTouchEnd(TouchZone z) {
		Debug.Log("OnTouchEnd");
		if(bActiveSkill) {
			OnSkillRelease();
		}
		isSkillReady = true;
	}
	
	protected virtual void OnSkillClick() {
		Debug.Log("On skill click");
	}
	protected virtual void OnSkillRelease() {
		Debug.Log("OnSkillRelease");
		SkillController.Instance().ActivateSkill(this);
	}
	
	public virtual void UseSkill(Vector3 pos) {
		Debug.Log("UseSkill");
		StartCoroutine(HideSkill());
	}
	
	public void ShowSkill() {
		Debug.Log("ShowSkill");
		StartCoroutine(ShowSkillCoroutine());
	}
	
	IEnumerator ShowSkillCoroutine() {
		// The random part shortens the drop to 0.5–1 second, so buttons arrive staggered.
		float t = Random.Range(0.0f, 0.5f);
		float time = 1.0f - t;
		iTween.MoveBy(gameObject, iTween.Hash("amount",(Vector3.up * -5.0f), "easetype", iTween.EaseType.easeInOutBounce, "time", time));
		
		yield return new WaitForSeconds(time);
		bActiveSkill = true;
	}
	
	protected virtual IEnumerator HideSkill() {
		bActiveSkill = false;
		iTween.MoveBy(gameObject, iTween.Hash("amount",(Vector3.up * 5.0f), "easetype", iTween.EaseType.easeInQuad, "time", 0.35f));
		// E.g. timer 10 waits 9 seconds, then the 1-second drop makes 10 in total before the skill
		// is active again.
		yield return new WaitForSeconds(timer-1.0f);
		iTween.MoveBy(gameObject, iTween.Hash("amount",(Vector3.up * -5.0f), "easetype", iTween.EaseType.easeInOutBounce, "time", 1.0f));
		yield return new WaitForSeconds(1.0f);
		bActiveSkill = true;
	}
}
