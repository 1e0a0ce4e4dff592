/*
 * Debug cheat overlay that persists across scene loads. A bottom-right button toggles a column of
 * buttons that act on the LevelController singleton. These buttons can set HP and end the level,
 * add money, or raise HP.
 */
using UnityEngine;

public class Czity : MonoBehaviour {
	private bool menuOpen;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	void OnGUI () {
		if(GUI.Button(new Rect(Screen.width-100, Screen.height-100, 100, 40), "Cheat menu"))
		{
			// Each press flips menuOpen, so the extra buttons show on one press and hide on the
			// next.
			if(!menuOpen)
			{
				menuOpen = true;	
			}
			else
			{
				menuOpen = false;
			}
		}
		
		if(menuOpen)
		{	
			// The buttons stack upward 50 px apart above the toggle, so new ones need a free
			// offset.
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-150,100,40), "przegrana"))
			{
				// Each ending button sets HP just before EndLevel, so the HP value EndLevel sees
				// is the one set here.
				LevelController.Instance().HP = 0;
				LevelController.Instance().EndLevel();
			}
			
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-200,100,40), "Money + 1000"))
			{
				LevelController.Instance().MoneyAdd(1000);
			}
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-250,100,40), "Add HP + 5"))
			{
				LevelController.Instance().HP += 3;
			}
			
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-300,100,40), "Level complete \n max level"))
			{
				Debug.Log("Koniec levelu");
				LevelController.Instance().HP = 30;
				LevelController.Instance().EndLevel();
			}
			
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-350,100,40), "wygrana 1 hp"))
			{
				LevelController.Instance().HP = 1;
				LevelController.Instance().EndLevel();
			}
		}
		
	}
}
