/*
 * Spawns enemy waves and runs the early-call button. CallNewWave starts the next wave if one
 * remains. StartWave waits the wave's timer and runs one coroutine per sub-wave, waiting until all
 * have counted nSubWaves down to zero. It then advances currentWave and arms a 5-second timer that
 * Update uses to call the next wave. Pressing the button calls a wave early and hides it, and
 * ShowCallButton brings it back once bCanCallWave is set again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveController : MonoBehaviour {

	public List<CWaveData.Wave> waves;
	
	public AudioClip clip_attack;
	
	private int currentWave;
	private int nSubWaves;
	TouchZone b_earlyCall;
	private bool bCanCallWave;
	private bool isCallButtonHide;
	
	[System.Serializable]
	public class ButtonData {
	
		public tk2dSprite dwarf;
		public Renderer arrow;
		int id_active;
		int id_pressed;
		public Animation anim;
		
		public void Start() {
			id_active = dwarf.GetSpriteIdByName("Button_CallWave_Active");
			id_pressed = dwarf.GetSpriteIdByName("Button_CallWave_Pressed");
			
			dwarf.spriteId = id_active;
			arrow.enabled = false;
		}
		
		public void SetButtonActive() {
			dwarf.spriteId = id_active;
			arrow.enabled = false;
		}
		
		public void SetButtonPressed() {
			dwarf.spriteId = id_pressed;
			arrow.enabled = true;
		}
		
		public void PlaySFX() {
			anim.Play();
		}
	}
	
	public ButtonData button;

	private static WaveController _instance;
	public static WaveController Instance(){
		if (_instance == null) 
			_instance = GameObject.FindObjectOfType(typeof(WaveController)) as WaveController;
		return _instance;
	}
	
	
	private float time;
	private float timer;
	private bool bTimer;
	
	public GameObject firstCall;
	public GameObject firstCallTxt;
	
	bool firstTap;
	
	private bool testTime = true;
	
	/// <summary>
	/// Static, so it keeps its value across scene loads. It is cleared only on the level whose id
	/// is 0; until then each call also triggers Kaboom on Level1TapMe when that instance exists.
	/// </summary>
	static bool bFirstTime = true;
	
	static void CallNewWave() {
		if (CanCallNewWave())
			Instance().StartNewWave();
		
		if (bFirstTime) {
			if (LevelController.Instance().id == 0)
				bFirstTime = false;
		
			if (Level1TapMe.Instance() != null)
				Level1TapMe.Instance().Kaboom();
		}
	}
	
	/// <summary>
	/// True while currentWave is below the wave count.
	/// </summary>
	public static bool CanCallNewWave() { 
		if (Instance().currentWave < Instance().waves.Count) {
			Debug.Log("Can call true");
			return true;
		}
		Debug.Log("Can call false");
		return false;
	}
	
	void Start () {
		_instance = this;
		
		b_earlyCall = GetComponentInChildren<TouchZone>();
		StartCoroutine(InitGUI());
	}
	
	IEnumerator InitGUI() {
		
		button.Start();
		StatusBarController.SetWave(0, waves.Count);
		// The button starts 7 units below its place and rises over 1 second. Handlers are attached
		// 1.1 seconds later, after the move has finished.
		b_earlyCall.transform.position += Vector3.down * 7.0f;
		iTween.MoveBy(b_earlyCall.gameObject, iTween.Hash("amount", Vector3.up * 7.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutSine));
	
		yield return new WaitForSeconds(1.1f);
		bCanCallWave = true;
		b_earlyCall.onTouchBegin += OnButtonEarlyCallBegin;
		b_earlyCall.onTouchEnd += OnButtonEarlyCallEnd;
	}
		
	void OnButtonEarlyCallBegin(TouchZone z) {
		button.SetButtonPressed();
		SoundController.PlayAudioClip(clip_attack);
	}
	
	void OnButtonEarlyCallEnd(TouchZone z) {
		bTimer = false;
		CallNewWave();
		HideCallButton();
	}
	
	IEnumerator ShowCallButton() {

		// Assigning null drops every handler on these events, so the button ignores touches while
		// hidden.
		b_earlyCall.onTouchBegin = null;
		b_earlyCall.onTouchEnd = null;
		
		while (!bCanCallWave)
			yield return null;


		button.SetButtonActive();
		
		if (CanCallNewWave()) {
			
	
			iTween.MoveBy(b_earlyCall.gameObject, iTween.Hash("amount", Vector3.up * 7.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutSine));
			yield return new WaitForSeconds(1.1f);
			
		button.PlaySFX();
		
			bCanCallWave = true;
			isCallButtonHide = false;
		}
	
		b_earlyCall.onTouchBegin += OnButtonEarlyCallBegin;
		b_earlyCall.onTouchEnd += OnButtonEarlyCallEnd;
	}
	
	void HideCallButton() {
		isCallButtonHide = true;
		iTween.MoveBy(b_earlyCall.gameObject, iTween.Hash("amount", Vector3.down * 7.0f, "time", 1.0f, "easetype", iTween.EaseType.easeInCubic));
		
		bCanCallWave = false;
		StartCoroutine(ShowCallButton());
	}

	
	void StartNewWave() {
		
		firstTap = true;
		
		
		// Shows the 1-based number of the wave being started, such as 1 of 5 when currentWave is
		// 0.
		StatusBarController.SetWave(currentWave + 1, waves.Count);
		
		if (currentWave < waves.Count)
			StartCoroutine( StartWave(currentWave) );
	}
	
	IEnumerator StartWave(int waveID) {
		yield return new WaitForSeconds(waves[waveID].timer);
		
		nSubWaves = waves[waveID].subWaves.Count;
		
		foreach (CWaveData.SubWave s in waves[waveID].subWaves) {
			StartCoroutine(StartSubWave(s));
		}
		
		while(nSubWaves != 0)	yield return null;
		
		waves[waveID].bCompleted = true;
		currentWave++;
		
		bCanCallWave = true;
		
		// The automatic call comes 5 seconds of accumulated time after the wave finishes, unless a
		// press first clears bTimer.
		timer = time + 5.0f;
		bTimer = true;
	}
	
	
	IEnumerator StartSubWave(CWaveData.SubWave s) {
		yield return new WaitForSeconds(s.delay);
		for (int i = 0; i < s.howMuch; i++) {
			ICharacter mob = Instantiate( Resources.Load("Mobz/" + GameData.Instance().GetEnemyPrefabName(s.type), typeof(ICharacter)) ) as ICharacter;
			
			mob.transform.position = Vector3.up*1000; // workaround fix for strdown on first path _^
			
			mob.SetPath(s.pathID);
			mob.transform.parent = transform;
			
			// Example: delay 1, howMuch 4 and frequency 2 spawn mobs at 1, 3, 5 and 7 seconds. The
			// coroutine waits 2 more seconds before decrementing.
			yield return new WaitForSeconds(s.frequency);
		}
		nSubWaves--;
	}
	
	void Update() {
		
		
		if (firstTap) {
			firstCallTxt.active = false;
		}
		time += Time.deltaTime;
		
		if (bTimer && time >= timer) {
			bTimer = false;
			
			CallNewWave();
		
			// HideCallButton only runs while the button is shown, so the 7-unit drop is not
			// applied twice.
			if (!isCallButtonHide) HideCallButton();
		}
	}
}
