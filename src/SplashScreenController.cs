using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashScreenController : MonoBehaviour 
{
	float time;
	float timer;
	bool bChangeSplash;
	
	/// <summary>
	/// A splash screen and how long it stays up, in seconds.
	/// </summary>
	[System.Serializable]
	public class Splash
	{
		public GameObject o;
		public float timer = 3f;
	}
	
	public List<Splash> splashObjects;
	int splashID;
	
	public TouchZone clicker;
	
	void Awake()
	{
	
	}
	
	void Start () 
	{
		clicker.onTouchBegin += OnClickDown;
		timer = time + splashObjects[splashID].timer;
		
		StartCoroutine(SplashScreens());
	}
	
	void Update () 
	{
		time += Time.deltaTime;
		
		
		
		// Timed advance. It moves to the next splash, reschedules with its time and signals the
		// coroutine to fade out.
		if(time > timer)
		{
			splashID++;
			if(splashObjects.Count > splashID)
			{
				timer = time + splashObjects[splashID].timer;
			}
			bChangeSplash = true;
		}
		
		
		// A click counts only when no change is already pending.
		if(!bChangeSplash && bClicker)
		{
			bChangeSplash = true;
			splashID++;
			
			
			if(splashObjects.Count > splashID)
			{
				timer = time + splashObjects[splashID].timer;
			}
		}

	}
	
	bool bClicker;
	
	IEnumerator SplashScreens()
	{
		
		
		yield return new WaitForSeconds(1f);
		
		// Each splash fades in over 0.5 s, waits for the change signal, fades out, then pauses
		// 0.75 s. bClicker is cleared, and again after the pause, so a click on one splash does not
		// skip the next.
		foreach(Splash s in splashObjects)
		{
			iTween.FadeTo(s.o, 1f, 0.5f);
			
			while(!bChangeSplash)
			{
				yield return null;
			}
			bClicker = false;
			
			iTween.FadeTo(s.o, 0.0f, 0.5f);
			yield return new WaitForSeconds(0.75f);
			bClicker = false;
			bChangeSplash = false;
		}
		
		
		// Loads the menu once every splash has been shown.
		Application.LoadLevel("02_Menu");
	}
	
	
	
	public void OnClickDown(TouchZone z)
	{
		bClicker = true;
	}
}
