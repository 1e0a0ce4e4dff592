/*
 * Drives an encyclopedia screen. Each of the five category touch zones picks one content object
 * and lifts the other four by 50 units on y. When the touch is released, the picked object is
 * placed at (1.5, -0.5, 0). Next and Back then slide the picked object 25 units along x and snap
 * it back to the start when it reaches a limit. Start wires every handler and shows or hides three
 * faction buttons from per-profile unlock flags in PlayerPrefs. The exit zone returns to the map
 * scene.
 */
using UnityEngine;

public class Encykopedia2 : MonoBehaviour {
	
	public AudioClip clip_Click;
	public TouchZone click;
	public Transform _tPanel;
	public TouchZone _t1;
	public TouchZone _t2;
	public TouchZone _t3;
	public TouchZone _t4;
	public TouchZone _t5;

	public TouchZone _tNext;
	public TouchZone _tBack;
	public TouchZone _tExit;
	public GameObject BugsB;
	public GameObject UndeadB;
	public GameObject Legion;
	public GameObject Towers;
	
	public GameObject blankButton;
	
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject towers;
	
	/// <summary>
	/// Object picked by the last category press. Next and Back move it, and do nothing while it is
	/// null.
	/// </summary>
	GameObject curGameObject;
	
	/// <summary>
	/// x position at which Next snaps the picked object back to its start. Each category press sets
	/// it before its release places the object.
	/// </summary>
	private float wrapX;
	
	// Use this for initialization
	void Start () {
		
		wrapX = -73.5f;
		
		_t1.onTouchBegin += OnT1Down;
		_t1.onTouchEnd += OnT1Up;
		
		_t2.onTouchBegin += OnT2Down;
		_t2.onTouchEnd += OnT2Up;

		_t3.onTouchBegin += OnT3Down;
		_t3.onTouchEnd += OnT3Up;
		
		_t4.onTouchBegin += OnT4Down;
		_t4.onTouchEnd += OnT4Up;
		
		_t5.onTouchBegin += OnT5Down;
		_t5.onTouchEnd += OnT5Up;
		
		_tNext.onTouchBegin += OnNextButtonDown;
		_tNext.onTouchEnd += OnNextButtonUp;
		
		_tBack.onTouchBegin += OnBackButtonDown;
		_tBack.onTouchEnd += OnBackButtonUp;
		
		_tExit.onTouchEnd += OnExitUp;
		
		// Lock Buttons
		
		if (PlayerPrefs.GetInt("BugsUnlock" + AppController.profileName, 0) == 0){
			BugsB.GetComponentInChildren<Renderer>().enabled = false;
			BugsB.gameObject.active = false;
		}
		if (PlayerPrefs.GetInt("BugsUnlock" + AppController.profileName, 0) == 1){
			BugsB.GetComponentInChildren<Renderer>().enabled = true;
			BugsB.gameObject.active = true;
		}
		// Undead
		if (PlayerPrefs.GetInt("UndeadUnlock" + AppController.profileName, 0) == 0){
			UndeadB.GetComponentInChildren<Renderer>().enabled = false;
			UndeadB.gameObject.active = false;
		}
		if (PlayerPrefs.GetInt("UndeadUnlock" + AppController.profileName, 0) == 1){
			UndeadB.GetComponentInChildren<Renderer>().enabled = true;
			UndeadB.gameObject.active = true;
		}
		// Legion
		if (PlayerPrefs.GetInt("LegionUnlock" + AppController.profileName, 0) == 0){
			Legion.GetComponentInChildren<Renderer>().enabled = false;
			Legion.gameObject.active = false;
		}
		if (PlayerPrefs.GetInt("LegionUnlock" + AppController.profileName, 0) == 1){
			Legion.GetComponentInChildren<Renderer>().enabled = true;
			Legion.gameObject.active = true;
		}
	}
	
	void OnExitUp(TouchZone z)
	{
		SoundController.PlayAudioClip(clip_Click);
		AppController.SafeLoadLevel("03_Map");
		
	}
	void OnT1Down(TouchZone z)
	{
		// Hides the other four objects by adding 50 to their y. Repeated presses keep adding, and
		// each object is only put back when its own category is released.
		wrapX = -73.5f;
		curGameObject = enemy1;
		
		enemy2.transform.position += Vector3.up * 50;
		enemy3.transform.position += Vector3.up * 50;
		enemy4.transform.position += Vector3.up * 50;
		towers.transform.position += Vector3.up * 50;
		
	}
	void OnT1Up(TouchZone z)
	{
		SoundController.PlayAudioClip(clip_Click);
		enemy1.transform.position = new Vector3(1.5f, -0.5f, 0);
	}
	void OnT2Down(TouchZone z)
	{
		
		wrapX = -73.5f;
		
		enemy1.transform.position += Vector3.up * 50;
		enemy3.transform.position += Vector3.up * 50;
		enemy4.transform.position += Vector3.up * 50;
		towers.transform.position += Vector3.up * 50;
		curGameObject = enemy2;
	}
	void OnT2Up(TouchZone z)
	{

		SoundController.PlayAudioClip(clip_Click);
		enemy2.transform.position = new Vector3(1.5f, -0.5f, 0);
	}
	void OnT3Down(TouchZone z)
	{
		wrapX = -73.5f;

		enemy1.transform.position += Vector3.up * 50;
		enemy2.transform.position += Vector3.up * 50;
		enemy4.transform.position += Vector3.up * 50;
		towers.transform.position += Vector3.up * 50;
		curGameObject = enemy3;
	}
	void OnT3Up(TouchZone z)
	{
		SoundController.PlayAudioClip(clip_Click);
		enemy3.transform.position = new Vector3(1.5f, -0.5f, 0);
	}
	void OnT4Down(TouchZone z)
	{
		wrapX = -73.5f;
		
		enemy1.transform.position += Vector3.up * 50;
		enemy2.transform.position += Vector3.up * 50;
		enemy3.transform.position += Vector3.up * 50;
		towers.transform.position += Vector3.up * 50;
		curGameObject = enemy4;
		Debug.Log("KAAKAKAK");
	
	}
	void OnT4Up(TouchZone z)
	{
		SoundController.PlayAudioClip(clip_Click);
		
		Debug.Log("KAAKAKAK2222");
		enemy4.transform.position = new Vector3(1.5f, -0.5f, 0);
	}
	void OnT5Down(TouchZone z)
	{
		// The towers content wraps after six Next steps, from 1.5 down to -148.5, instead of
		// three.
		wrapX = -148.5f;
		
		enemy1.transform.position += Vector3.up * 50;
		enemy2.transform.position += Vector3.up * 50;
		enemy3.transform.position += Vector3.up * 50;
		enemy4.transform.position += Vector3.up * 50;
		curGameObject = towers;
		Debug.Log("KAAKAKAK");
	
	}
	void OnT5Up(TouchZone z)
	{
		towers.transform.position = new Vector3(1.5f, -0.5f, 0);
		SoundController.PlayAudioClip(clip_Click);
	}
	void OnNextButtonDown(TouchZone z)
	{
		Debug.Log("Next down");
	}
	void OnNextButtonUp(TouchZone z)
	{
		SoundController.PlayAudioClip(clip_Click);
		
		if (curGameObject == null) {
			Debug.Log("Nic sie nie dzieje");
		}else {
			// Example: starting at x 1.5, presses give -23.5, then -48.5, then -73.5, which equals
			// wrapX and snaps the object back to 1.5. The test is exact float equality, so it only
			// matches while x stays on these 25-unit steps.
			curGameObject.transform.position += Vector3.left * 25;
			if (curGameObject.transform.position.x == wrapX)
			{
				curGameObject.transform.position = new Vector3(1.5f, -0.5f, 0);
			}
			
			
			Debug.Log("Next up");
			
		}
	}
	
	void OnBackButtonDown(TouchZone z)
	{
		Debug.Log("Back down");
	}
	void OnBackButtonUp(TouchZone z)
	{
		SoundController.PlayAudioClip(clip_Click);
		
		if (curGameObject == null) {
			Debug.Log("Nic sie nie dzieje");
		}else {
			// From the start position one Back press gives 26.5, which snaps straight back to 1.5,
			// so Back never goes before the first page.
			curGameObject.transform.position += Vector3.right * 25;
			if (curGameObject.transform.position.x == 26.5f )
			{
				curGameObject.transform.position = new Vector3(1.5f, -0.5f, 0);
			}
			
			
			Debug.Log("Back up");
			
		}
	}
}
