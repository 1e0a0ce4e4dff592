using UnityEngine;

public class SplashScreenLoaderPC : MonoBehaviour {
	
	/// <summary>
	/// Starts disabled; enabling it runs its Start, which begins the splashes.
	/// </summary>
	public SplashScreenController splashScreen;
	
	public void StartSplashes(ISplashScreenFinishListner listner) {
		splashScreen.enabled = true;
	}
}
