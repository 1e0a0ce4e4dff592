/*
 * Every frame, reads per-profile unlock flags for four factions from PlayerPrefs. It then
 * activates or deactivates each faction's button object, with its children, to match.
 */
using UnityEngine;

public class LockEncyklo : MonoBehaviour {
	
	public GameObject BugsB;
	public GameObject UndeadB;
	public GameObject Legion;
	public GameObject Barbarian;
	

	// Update is called once per frame
	void Update () {
	
		// Bugs
		if (PlayerPrefs.GetInt("BugsUnlock" + AppController.profileName, 0) == 0){
			BugsB.gameObject.SetActiveRecursively(false);
		}
		if (PlayerPrefs.GetInt("BugsUnlock" + AppController.profileName, 0) == 1){
			BugsB.gameObject.SetActiveRecursively(true);
		}
		// Undead
		if (PlayerPrefs.GetInt("UndeadUnlock" + AppController.profileName, 0) == 0){
			UndeadB.gameObject.SetActiveRecursively(false);
		}
		if (PlayerPrefs.GetInt("UndeadUnlock" + AppController.profileName, 0) == 1){
			UndeadB.gameObject.SetActiveRecursively(true);
		}
		// Legion
		if (PlayerPrefs.GetInt("LegionUnlock" + AppController.profileName, 0) == 0){
			Legion.gameObject.SetActiveRecursively(false);
		}
		if (PlayerPrefs.GetInt("LegionUnlock" + AppController.profileName, 0) == 1){
			Legion.gameObject.SetActiveRecursively(true);
		}
		// Barbarian
		if (PlayerPrefs.GetInt("BarbarianUnlock" + AppController.profileName, 0) == 0){
			Barbarian.gameObject.SetActiveRecursively(false);
		}
		if (PlayerPrefs.GetInt("BarbarianUnlock" + AppController.profileName, 0) == 1){
			Barbarian.gameObject.SetActiveRecursively(true);
		}
		
	
	}
}
