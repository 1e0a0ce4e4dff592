using UnityEngine;

public class Intro : MonoBehaviour {
	

	public Transform gm;
	
	public static bool isIntroOff = true;
	/// <summary>
	/// While the flag is true, Awake loads Intro_Op. gm is instantiated only when it is false.
	/// </summary>
	void Awake(){
		
		if (isIntroOff){
			Application.LoadLevel ("Intro_Op");
			isIntroOff = true;

		}
		
		if(!isIntroOff){
			
			Instantiate(gm);

		}
			
	}
}
