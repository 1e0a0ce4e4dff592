/*
 * This drives a tutorial overlay with two info buttons and a resume button. When the static
 * isReady flag turns true, FirstScreen runs. After 0.7 seconds, Go slides the info icons in and
 * attaches the touch handlers. Tapping an info icon shrinks it, brings its board forward, shows
 * the resume button and pauses the app speed. Resume restores the saved speed and moves the boards
 * and button off screen to x -40.
 */
using UnityEngine;
using System.Collections;

public class TutorialLiveScript : MonoBehaviour {
	
	public TouchZone  button_info1;
	public TouchZone  button_info2;
	public TouchZone  button_resume;
	
	public bool  noFS = true;
	public bool  isSecendPlansza = false;
	
	public GameObject Info1;
	public GameObject Info2;
	public GameObject resumeButtom;
	public GameObject plansza1;
	public GameObject plansza2;
	
	/// <summary>
	/// Shared by all instances. Update clears it on the frame it starts the sequence, so each raise
	/// runs the sequence once.
	/// </summary>
	public static bool isReady = false;
	
	public float I_Delay;
	public float II_Delay;

	/// <summary>
	/// True while a board has paused the game, so a second board keeps the speed saved by the
	/// first.
	/// </summary>
	private bool isStop = false;
	
	public AudioClip click_clip;
	public AudioClip info_Button;
		
	public bool isInfoButton = false;
	public bool isOnlyFirstPos = false;
	
	/// <summary>
	/// App speed saved before the first pause, which resumeGame restores.
	/// </summary>
	private float timeScale;

	void Update(){
		
		if(isReady){
			StartCoroutine(FirstScreen());
			isReady = false;
		}
	}
	
	IEnumerator FirstScreen(){
		
		button_resume.onTouchBegin += OnButtonResume;
		// Waits on scaled time before the icons start to appear.
		yield return new WaitForSeconds(0.7f);
		Go ();
	}
	
	private void Go()
	{
		
		StartCoroutine(InfoButtonsDelay());
	
		button_info1.onTouchBegin += OnButtonInfoStart1;
		// Pulses in x and y only, because z scales to 0.
		iTween.ScaleTo(Info1,iTween.Hash("scale",new Vector3(1.9f,1.9f,0),"time", 0.5, "looptype",iTween.LoopType.pingPong));
	
		button_info2.onTouchBegin += OnButtonInfoStart2;
		iTween.ScaleTo(Info2,iTween.Hash("scale",new Vector3(1.9f,1.9f,0),"time", 0.5, "looptype",iTween.LoopType.pingPong));

		button_resume.onTouchEnd += OnButtonResume;
	}
	
	private void OnButtonInfoStart1( TouchZone z ){
		iTween.ScaleTo(Info1,iTween.Hash("scale",new Vector3(0,0,0),"time", 1f));
		// z -9.5 puts the board in front of the scene. The resume handler later moves it off
		// screen.
		plansza1.transform.position = new Vector3(0,0,-9.5f);
		OkButton();
		StartCoroutine(stopGame());
	}
	
	private void OnButtonInfoStart2( TouchZone z ){
		iTween.ScaleTo(Info2,iTween.Hash("scale",new Vector3(0,0,0),"time", 1f));
		plansza2.transform.position = new Vector3(0,0,-9.5f);
		OkButton();
		StartCoroutine(stopGame());
	}
	
	private void OnButtonResume( TouchZone z ){
		SoundController.PlayAudioClip(click_clip);
		StartCoroutine(resumeGame());
		
		Debug.Log("OK");
		plansza1.transform.position = new Vector3(-40,0,-5.5f);
		plansza2.transform.position = new Vector3(-40,0,-5.5f);
		resumeButtom.transform.position = new Vector3(-40,-5.9f,-3);
		
	}
	
	/// <summary>
	/// Info1 arrives after I_Delay. After II_Delay more, it drops to y 2 and Info2 takes y 5. For
	/// example, with I_Delay 1 and II_Delay 2, the icons arrive 1 and 3 seconds after Go.
	/// </summary>
	IEnumerator InfoButtonsDelay(){
	yield return new WaitForSeconds(I_Delay);
		SoundController.PlayAudioClip(info_Button);

	iTween.MoveTo(Info1, iTween.Hash("position", new Vector3(-12,5,-10.5f), "time", 2f));
	yield return new WaitForSeconds(II_Delay);
		SoundController.PlayAudioClip(info_Button);
		
	iTween.MoveTo(Info1, iTween.Hash("position", new Vector3(-12,2,-10.5f), "time", 2f));
	iTween.MoveTo(Info2, iTween.Hash("position", new Vector3(-12,5,-10.5f), "time", 2f));
	
	}
	
	/// <summary>
	/// The zero wait defers the pause by a frame. The speed before the first board is stored so
	/// resume can restore it; a second board while paused keeps it.
	/// </summary>
	IEnumerator stopGame(){
		yield return new WaitForSeconds(0);
		if(!isStop) timeScale = AppController.GetAppSpeed();
		isStop = true;
 		AppController.SetAppSpeed( 0 );
		
	}
	
	IEnumerator resumeGame(){
		
		// If no board was opened first, timeScale still holds its default 0, so the speed stays at
		// 0.
		AppController.SetAppSpeed(timeScale);
		isStop = false;
		yield return new WaitForSeconds(0);
	}
	
	void  OkButton (){
		// z -10.5 puts the button in front of the boards at -9.5.
		resumeButtom.transform.position = new Vector3(7,-5.9f,-10.5f);
	}
}
