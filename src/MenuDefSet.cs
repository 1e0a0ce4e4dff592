/*
 * A stored IsFullScreenT of 1 gives 1024x768 windowed. Any other value, or no key (read as 0),
 * gives 1366x768 full screen. The splash sequence then starts.
 */
using UnityEngine;

public class MenuDefSet : MonoBehaviour {
	
	public SplashScreenLoaderPC splashStart;
	private ISplashScreenFinishListner end;
	
	// Use this for initialization
	void Start () {
		
		if(PlayerPrefs.GetInt("IsFullScreenT") == 1){
			Screen.SetResolution(1024,768, false);
		}else{
		
			Screen.SetResolution(1366,768, true);
		}
		

		splashStart.StartSplashes(end);
	}
}
