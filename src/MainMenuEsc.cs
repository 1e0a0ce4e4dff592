using UnityEngine;

public class MainMenuEsc : MonoBehaviour {
	
	public GameObject _QuitYesNo;

	/// <summary>
	/// True means the quit prompt is hidden. Each Escape release flips it.
	/// </summary>
	private bool paused = true;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			ButtonToggle();
		}
	}

	void ButtonToggle(){	
		if (paused == true) {
			_QuitYesNo.SetActiveRecursively(true);
			paused = false;
			
		} else {
			_QuitYesNo.SetActiveRecursively(false);
			paused = true;
		}	
			
	}
}
