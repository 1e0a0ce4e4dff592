/*
 * Loads Intro_Op while isIntroPending is true, and otherwise spawns a copy of gm.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	

	public Transform gm;
	
	public static bool isIntroPending = true;
	void Awake(){
		
		if (isIntroPending){
			Application.LoadLevel ("Intro_Op");

		}
		
		if(!isIntroPending){
			
			Instantiate(gm);

		}
			
	}
}
