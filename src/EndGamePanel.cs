/*
 * Shows the end-of-level panel. Start hides the chest renderers and both result groups.
 * InGameMenuController.ShowEndGamePanel stores the result through SetResult. InitDelegates runs as
 * an iTween completion callback, wires the restart and exit buttons, and reveals the stored
 * outcome. Exit loads the map scene and restart reloads the current level, each first setting app
 * speed back to 1 because the panel was shown with speed 0.
 */
using UnityEngine;

public class EndGamePanel : MonoBehaviour {
	
	public TouchZone zone_Restart;
	public TouchZone zone_Exit;
	public TouchZone zone_Exit2;

	public Renderer defeat;
	public Renderer[] chests;
	
	int result;
	
	public AudioClip clipClick;
	
	public tk2dTextMesh textMesh;
	public GameObject win;
	public GameObject loose;
	public GameObject exitLoos;
	public GameObject tryAgainLoos;
	public GameObject panel;
	public AudioClip clip_Win;
	public AudioClip clip_Loose;
	
	public GameObject Continue;
	public GameObject tryAgain;
	public GameObject Exit;
	public GameObject tresure;
	
	
	string levelName;
	
	public void SetResult(int i) {
		result = i;
	}
	
	// Use this for initialization
	void Start () {
		panel.gameObject.active = true;
		
		levelName = Application.loadedLevelName;
		
		foreach (Renderer r in chests) {
			r.enabled = false;
		}
		
		zone_Exit.gameObject.active = true;
		
		win.gameObject.SetActiveRecursively(false);
		loose.gameObject.SetActiveRecursively(false);
		
	}
	void SetChest(int n) {
		// deselect skill etc.
		SkillController.Instance().DeselectSkill();
		
		// Each pass enables one chest and replays the win clip and win group. For example, n = 3
		// enables chests 0 to 2; 0 shows neither result, and -1 shows only the loss group.
		for (int i = 0; i < n; i++) {
			chests[i].enabled = true;
			SoundController.PlayAudioClip(clip_Win);
			win.gameObject.SetActiveRecursively(true);
		}
		
		if(n == -1)
		{
			loose.gameObject.SetActiveRecursively(true);
			SoundController.PlayAudioClip(clip_Loose);
			
		}
	}
	
	void OnButtonRestartUp(TouchZone z) {
		AppController.SetAppSpeed(1.0f);
		SoundController.PlayAudioClip(clipClick);
		AppController.SafeLoadLevel(Application.loadedLevel);
	}
	void OnButtonExitUp(TouchZone z) {
		AppController.SetAppSpeed(1.0f);
		SoundController.PlayAudioClip(clipClick);
		AppController.SafeLoadLevel("03_Map");
	}
	
	void OnButtonExitUp2(TouchZone z) {
		AppController.SetAppSpeed(1.0f);
		SoundController.PlayAudioClip(clipClick);
		AppController.SafeLoadLevel("03_Map");
	}
	
	void InitDelegates()
	{
		zone_Exit.onTouchEnd += OnButtonExitUp;
		zone_Restart.onTouchEnd += OnButtonRestartUp;
		zone_Exit2.onTouchEnd += OnButtonExitUp2;
		
		
		SetChest(result);
		
	}
	
	void DeRegisterDelegates()
	{
		zone_Exit.onTouchEnd -= OnButtonExitUp;
		zone_Restart.onTouchEnd -= OnButtonRestartUp;
		zone_Exit2.onTouchEnd -= OnButtonExitUp2;
		
	}
}
