/*
 * Runs the main menu in two stages: a logo touch zone slides to the origin and waits for a tap,
 * then the real menu buttons appear and only start responding after a short delay. The first tap
 * clears its own handler, lifts the logo, hides the intro panel and starts OnLogoUp, which shows
 * the menu, caches the button sprites and then subscribes every button handler. Down handlers
 * light a glow object and up handlers act: Play starts the intro or the map for the current
 * profile, Credits loads its scene, and Exit or Yes quits.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour
{
	//===================================================================
	public GameObject _QuitYesNo;
	public GameObject menuPause;
	public AudioClip clip_Click;
	public TouchZone click;
	public Transform _tPanel, _tExitPanel, _tOptionsPanel;
	public Transform _tMenuPanel;
	public TouchZone _tPlay, _tCredits, _tExit, _tForest, _tYes, _tNo, _tOptions;

	private tk2dSprite _sPlay, _sCredits, _sExit,_sNo,_sYes,_sOptions;
	public GameObject glowPlay, glowCredits, glowForesMoon,glowGameCenter, glowOptions;

	public bool isOptionsMenuOpen = false;

	public tk2dAnimatedSprite menufire1, menufire2;
	//===================================================================
		
	private void Start()
	{
		click.onTouchEnd += OnClickUp;
		iTween.MoveTo(click.gameObject,Vector3.zero,2.0f);
	}

	private void OnGCDown(TouchZone z)
	{
		glowGameCenter.gameObject.active = true;
	}
	
	private void OnClickUp(TouchZone z)
	{
		// Assigning null removes every handler on this event, not just this one, so later taps on
		// the logo do nothing and the slide-up runs once.
		click.onTouchEnd	= null;
		iTween.MoveTo(click.gameObject,Vector3.up * 30f,1.0f);
		StartCoroutine(OnLogoUp());
		_tPanel.gameObject.SetActiveRecursively(false);
		SoundController.PlayAudioClip(clip_Click);
		
	}
	
	private IEnumerator OnLogoUp()
	{
		_tMenuPanel.gameObject.SetActiveRecursively(true);
		// The sprites are cached before any button handler is subscribed, so the Play and Credits
		// up handlers can tint them without a null check.
		_sPlay		= _tPlay.GetComponentInChildren<tk2dSprite>();
		_sCredits 	= _tCredits.GetComponentInChildren<tk2dSprite>();
		_sExit		= _tExit.GetComponentInChildren<tk2dSprite>();
		_sNo		= _tNo.GetComponentInChildren<tk2dSprite>();
		_sYes		= _tYes.GetComponentInChildren<tk2dSprite>();
		_sOptions	= _tOptions.GetComponentInChildren<tk2dSprite>();
		// The two waits add up to 2.2 seconds, and taps on the menu during that time are ignored
		// because no handler is attached yet.
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(2f);
		
	
		_tPlay.onTouchBegin			+= OnButtonPlayDown;
		_tPlay.onTouchEnd			+= OnButtonPlayUp;
		
		_tCredits.onTouchBegin		+= OnButtonCreditsDown;
		_tCredits.onTouchEnd		+= OnButtonCreditsUp;
		
		_tExit.onTouchBegin			+= OnButtonExitDown;
		_tExit.onTouchEnd			+= OnButtonExitUp;
		
		_tNo.onTouchEnd 			+= OnNoEnd;
		_tYes.onTouchEnd			+= OnYesEnd;
		
		
		_tOptions.onTouchBegin		+= OnOptionsDown;
		_tOptions.onTouchEnd 		+= OnOptionsUp;

	}


	#region OnOptions
	private void OnOptionsDown (TouchZone z)
	{
						glowOptions.gameObject.active = true;
	}

	private void OnOptionsUp (TouchZone z)
	{
				// The options panel is only switched on here; closing it is not handled anywhere
				// in this class.
				_tOptionsPanel.gameObject.SetActiveRecursively(true);
				glowOptions.gameObject.active = false;
	}
	#endregion

	#region OnExit
	private void OnButtonExitDown(TouchZone z)
	{
	}
	private void OnButtonExitUp(TouchZone z)
	{
		Application.Quit();
	}
	
	private void OnNoEnd (TouchZone z)
	{
		// The exit panel is not deactivated; it is moved to a fixed local position.
		_tExitPanel.transform.localPosition = new Vector3(0f,20f,10f);
	}
	
	private void OnYesEnd (TouchZone z)
	{
		Debug.Log("Yes!");
		Application.Quit();
	}
	#endregion

	#region On Play
	private void OnButtonPlayDown(TouchZone z)
	{
		glowPlay.gameObject.active = true;
	}
	
	private void OnButtonPlayUp(TouchZone z)
	{
		glowPlay.gameObject.active = false;
		// Before a slot is tapped there is no App yet: Play starts the last started profile as its
		// slot does, and does nothing where no profile has been started.
		if(AppController.Instance() == null)
		{
			foreach(ProfileController slot in FindObjectsOfType(typeof(ProfileController)))
			{
				// The flags are checked in order, so the first true one wins and a slot with
				// neither Profile1 nor Profile2 set counts as Profile3.
				string n = slot.Profile1 ? "Profile1" : slot.Profile2 ? "Profile2" : "Profile3";
				// The slot is triggered by sending OnClick to its GameObject, just as if it had
				// been tapped, and only when its "<name>Start" pref is 1.
				if(n == ProfileController.ProfileName && PlayerPrefs.GetInt(n + "Start", 0) == 1) slot.gameObject.SendMessage("OnClick");
			}
			return;
		}
		// The key depends on the profile, e.g. "IntroFirstTimeProfile1" for Profile1. If it is
		// missing it reads 0, so the intro plays, and ProfileGUI.DeleteProfile removes this key so
		// the intro plays again.
		if(PlayerPrefs.GetInt("IntroFirstTime"+AppController.profileName, 0) == 0)
		{
			AppController.SafeLoadLevel("Intro_Op");
		}
		else
		{
			SoundController.PlayAudioClip(clip_Click);
			_sPlay.color = Color.white;
			AppController.SafeLoadLevel("03_Map");
		}
	}
	#endregion

	#region On Credits
	private void OnButtonCreditsDown(TouchZone z)
	{
		glowCredits.gameObject.active = true;
	}
	
	private void OnButtonCreditsUp(TouchZone z)
	{
		glowCredits.gameObject.active = false;
		SoundController.PlayAudioClip(clip_Click);
		_sCredits.color = Color.white;
		Application.LoadLevel("04_Credits");
	}
	#endregion
	
}
