/*
 * Each Escape key release flips isPromptHidden and shows or hides _QuitYesNo together with all its
 * children.
 */
using UnityEngine;

public class MainMenuEsc : MonoBehaviour {
	
	public GameObject _QuitYesNo;

	/// <summary>
	/// Assumes the prompt starts inactive. If it starts active, the first press only reactivates
	/// it.
	/// </summary>
	private bool isPromptHidden = true;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			ButtonToggle();
		}
	}

	void ButtonToggle(){	
		if (isPromptHidden) {
			_QuitYesNo.SetActiveRecursively(true);
			isPromptHidden = false;
			
		} else {
			_QuitYesNo.SetActiveRecursively(false);
			isPromptHidden = true;
		}	
			
	}
}
