/*
 * Runs the in-game pause menu, the tower info overlay and the hand-off to the end panel. Pausing
 * saves the app speed in timeScale, sets it to 0, enables the dim collider and slides the menu 20
 * units down. iTween's completion callback then calls InitDelegates to wire the menu buttons, and
 * hiding reverses each step and restores the saved speed. Escape toggles the menu only while
 * escTrue is set, which the info overlay clears and restores. Each mouse press raycasts, and a hit
 * tagged DeselectZone clears the selected skill and socket.
 */
using UnityEngine;

public class InGameMenuController : MonoBehaviour {

// TouchZones

	//pause
	public TouchZone zone_Pause;
	
	//menu
	public TouchZone zone_Resume;
	public TouchZone zone_Restart;
	public TouchZone zone_Exit;
	public TouchZone zone_SFX;
	public TouchZone zone_Music;
	public TouchZone zone_InfoTow;
	public TouchZone zone_InfoTowResume;
	
	Renderer r_music;
	Renderer r_sfx;
	
	//pause panel
	public GameObject panelInGame;
	
	public GameObject panelEndGame;
	public GameObject panelInfoTow;
	public GameObject panelExitYN;
	public GameObject towerInfoNguiPanel;
	public GameObject tloTut;
	public GameObject towerInfoNguiPanel1;
	public GameObject towersInfo;
	public GameObject anchor;
	public GameObject dim;

	EndGamePanel endPanel;

	public GameObject dimPoly;
	Collider dimCol;
	
	
	
	public AudioClip clipClick;
	
	/// <summary>
	/// App speed saved by each pause, restored by HideMenu and HideMenuInfoTow. Every pause
	/// overwrites it.
	/// </summary>
	float timeScale;
	
	static InGameMenuController instance;
	
	/// <summary>
	/// Finds the scene's instance on first use. Start also assigns it, so later calls skip the
	/// search.
	/// </summary>
	public static InGameMenuController Instance() {
		if (instance == null) instance = (InGameMenuController)GameObject.FindObjectOfType(typeof(InGameMenuController));
		
		return instance;
	}
	
	public GameObject curGO;
	
	
	bool isPause;
	bool isHideMenu;
	
	public bool escTrue = false;
	
	private bool isEsc = true;
	
	private bool flagA = true;
	
	private bool flagB = false;
	
	private bool test = false;
	
	/// <summary>
	/// Shared by the Escape toggle and the pause and resume paths, through ShowMenu and HideMenu,
	/// so all of them agree on whether the menu is open.
	/// </summary>
	bool paused = false;
	
	#region Unity Functions
		
		void Update() {
		if (escTrue){
			if (Input.GetKeyUp(KeyCode.Escape) ) {
				
				ButtonToggle();
		
			
			}
		}
			
			
			
			if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, 100.0f))
			{
				if(hit.transform.tag == "DeselectZone")
				{
					SkillController.Instance().DeselectSkill();
					
					LevelController.Instance().DeselectSocket();
					
					Debug.Log("Deselect zone");
					
				}
				
				
			}
		}
		}
		
		void ButtonToggle() {
			
			if(paused){
				// The pause zone's collider is off while the menu is open so it cannot be pressed
				// again, and back on once it closes.
				zone_Pause.collider.enabled = true;
					
				HideMenu();
				paused = false;
				
				
        		
        	}else{
        		zone_Pause.collider.enabled = false;
				
				ShowMenu();
				paused = true;
        	}
			
		}
		
		void Start () {
			
			// Resets the listener volume and hides the info overlays and dim. It then sets the
			// music and SFX button renderers from the current sound state; a visible renderer
			// means the setting is on.
			AudioListener.volume = 1;
			
			anchor.gameObject.active = false;
			
			towerInfoNguiPanel.gameObject.SetActiveRecursively(false);
			
			tloTut.gameObject.active = false;
			
			instance = this;
			
			zone_Pause.onTouchEnd += OnButtonPauseUp;
			// Only pause and tower info are wired here. The menu buttons are wired by
			// InitDelegates once the panel has moved in.
			zone_InfoTow.onTouchEnd += OnButtonInfoTowUp;
			
			
			
			dim.gameObject.active = false;
			
			dimCol = dimPoly.collider;
			dimCol.enabled = false;
			
			r_music = zone_Music.GetComponentInChildren<Renderer>();
			r_sfx = zone_SFX.GetComponentInChildren<Renderer>();
			
			endPanel = panelEndGame.GetComponent<EndGamePanel>(); 
			
			if (!SoundController.IsMusicActive()) {
					r_music.enabled = false;
			}else{
				r_music.enabled = true;
			}
			
			
			if (SoundController.Instance().audio.volume < 0.1f) {
					r_sfx.enabled = false;
			}else{
				r_sfx.enabled = true;
			}
			
		}
	#endregion
	
	
	
	#region Touchzone control
		
		void InitDelegates()
		{
			// Each call adds another handler, so calls must stay paired with DeRegisterDelegates
			// or buttons fire more than once.
			zone_Exit.onTouchEnd += OnButtonExitUp;
			zone_Restart.onTouchEnd += OnButtonRestartUp;
			zone_Resume.onTouchEnd += OnButtonResumeUp;
			zone_SFX.onTouchEnd += OnButtonSFXUp;
			zone_Music.onTouchEnd += OnButtonMusicUp;
			
			zone_InfoTowResume.onTouchEnd += OnButtonInfoResume;
			
		}
		
		void DeRegisterDelegates()
		{
			zone_Exit.onTouchEnd -= OnButtonExitUp;
			zone_Restart.onTouchEnd -= OnButtonRestartUp;
			zone_Resume.onTouchEnd -= OnButtonResumeUp;
			zone_SFX.onTouchEnd -= OnButtonSFXUp;
			zone_Music.onTouchEnd -= OnButtonMusicUp;
			
			zone_InfoTowResume.onTouchEnd -= OnButtonInfoResume;
			
		}
		
		void OnButtonInfoTowUp(TouchZone z) {
			
			ShowMenuInfoTow();
			SoundController.PlayAudioClip(clipClick);
		}
		void OnButtonInfoResume(TouchZone z) {
			
			// curGO must already be assigned; it is the object hidden when the info view closes.
			curGO.SetActiveRecursively(false);
			HideMenuInfoTow();
			SoundController.PlayAudioClip(clipClick);
		}
		
		public void OnButtonInfoResumeGUI() {
			
			towerInfoNguiPanel.SetActiveRecursively(false);
			HideMenuInfoTow();
			SoundController.PlayAudioClip(clipClick);
		}
		
		
		
		void OnButtonInfoNext(TouchZone z) {
		
			
			
		}
		void OnButtonPauseUp(TouchZone z) {
			zone_Pause.collider.enabled = false;
			ShowMenu();
			SoundController.PlayAudioClip(clipClick);
		}
		void OnButtonResumeUp(TouchZone z) {
			zone_Pause.collider.enabled = true;
			HideMenu();
			SoundController.PlayAudioClip(clipClick);
		}
		
		void OnButtonRestartUp(TouchZone z) {
			SoundController.PlayAudioClip(clipClick);
			
			// Clears iTweenPath's static pathLengths, which would otherwise carry over into the
			// reloaded scene.
			iTweenPath.pathLengths.Clear();
			
			AppController.SetAppSpeed(1.0f);
	
			AppController.SafeLoadLevel(Application.loadedLevel);
		}
		void OnButtonExitUp(TouchZone z) {
			SoundController.PlayAudioClip(clipClick);

			AppController.SetAppSpeed(1.0f);
			AppController.SafeLoadLevel("03_Map");
		}

		void OnButtonSFXUp(TouchZone z) {
			SoundController.PlayAudioClip(clipClick);
			
			// The renderer's visibility is the stored on/off state. After toggling it, volume is
			// set to 1 or 0 to match.
			r_sfx.enabled = !r_sfx.enabled;
			
			SoundController.Instance().SetAudioVol(r_sfx.enabled ? 1.0f : 0.0f);
		}
		void OnButtonMusicUp(TouchZone z) {
			
			SoundController.PlayAudioClip(clipClick);
			
			r_music.enabled = !r_music.enabled;
			SoundController.SetMusic(r_music.enabled);
			
			LevelController.Instance().SetAudioVol(r_music.enabled ? 1.0f : 0.0f);
		}
	#endregion
	
// ingame menu
	
	void ShowMenu() {
		
		SkillController.Instance().DeselectSkill();
		
		
		// animate dimzone
		
		iTween.FadeTo(dimPoly, iTween.Hash("amount", 0.0f, "time", 0.0f, "ignoretimescale", true));
		
		dimCol.enabled = true; 
		
		// pause game
		timeScale = AppController.GetAppSpeed();
		AppController.SetAppSpeed(0.0f);
		
		// animate menu
		
		iTween.MoveBy(panelInGame, iTween.Hash("amount", Vector3.down * 20, "time", 0.0f, "ignoretimescale", true, "oncomplete", "InitDelegates", "oncompletetarget", gameObject));
	
		paused = true;
	}
	
	
	
	void HideMenu() {
	
		iTween.FadeTo(dimPoly, iTween.Hash("amount", 0.0f, "time", 0.2f, "ignoretimescale", true));
		
		DeRegisterDelegates();
		
		dimCol.enabled = false;
		
		AppController.SetAppSpeed(timeScale);
		
		
		
		iTween.MoveBy(panelInGame, iTween.Hash("amount", Vector3.up * 20, "time", 0.1f, "ignoretimescale", true));
		
		
		paused = false;
		
	}
	
	
	void ShowMenuInfoTow() {
		
		// When music is off, all audio is muted while the info view is open. HideMenuInfoTow sets
		// the volume back to 1 in that case.
		if (!SoundController.IsMusicActive()) AudioListener.volume = 0; else  AudioListener.volume = 1;
		
		SkillController.Instance().DeselectSkill();
		// Disables the Escape toggle so the pause menu cannot open over the info view.
		escTrue = false;
		
		tloTut.gameObject.active = true;
		
		anchor.gameObject.active = true;
		
		timeScale = AppController.GetAppSpeed();
		AppController.SetAppSpeed(0);
		
		towerInfoNguiPanel1.gameObject.SetActiveRecursively(true);
		
		dim.gameObject.active = true;
	}
	
	
	void HideMenuInfoTow() {
		
		if (!SoundController.IsMusicActive()) AudioListener.volume = 1; 
		escTrue = true;
		
		tloTut.gameObject.active = false;
		
		anchor.gameObject.active = false;
		
		dim.gameObject.active = false;
		
		DeRegisterDelegates();
		AppController.SetAppSpeed(timeScale);
		
		
		iTween.MoveBy(panelInfoTow, iTween.Hash("amount", Vector3.up * 20, "time", 0.5f, "ignoretimescale", true));
	}
	
	
	 void ButtonNo(TouchZone z) {
		panelExitYN.transform.position = new Vector3(0, 40, 0);
	}
	 void ButtonYes(TouchZone z) {
		SoundController.PlayAudioClip(clipClick);
		
		AppController.SetAppSpeed(1.0f);
		AppController.SafeLoadLevel("03_Map");
	}
	
	
	public void ShowEndGamePanel(int result) {
		
		Debug.Log("ShowEndGamePanel");
		// On Level_12 a result of 1, 2 or 3 loads the victory scene. The rest of this method still
		// runs in this frame.
		if(Application.loadedLevelName == "Level_12") {
			if(result == 1 || result == 2 || result == 3)
			{
				Application.LoadLevel("VictoryScreen");
				Debug.Log("TO JEST TO !!!");
			}
		}
		iTween.FadeTo(dimPoly, iTween.Hash("amount", 0.7f, "time", 0.2f, "ignoretimescale", true));
		
		dimCol.enabled = true;
		
		timeScale = AppController.GetAppSpeed();
		AppController.SetAppSpeed(0.0f);
		
		
		// The callback targets panelEndGame, so it runs EndGamePanel.InitDelegates, not this
		// class's method.
		iTween.MoveBy(panelEndGame, iTween.Hash("amount", Vector3.down * 20, "time", 0.0f, "ignoretimescale", true, "oncomplete", "InitDelegates", "oncompletetarget", panelEndGame));
		
		
		// Hands the result to the panel for SetChest; -1 shows the loss view.
		endPanel.SetResult(result);
	}
	
	
}
