/*
 * Each frame it checks HP. Above 5 and up to 15, it starts a 1.2-scale pulse. At 5 or below, it
 * starts a stronger pulse that reaches 1.5 in x and y but keeps z at 1.2.
 */
using UnityEngine;

public class HeartAnim : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(LevelController.Instance().HP <= 15 && LevelController.Instance().HP > 5){	
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.6,"looptype",iTween.LoopType.pingPong));
		}
		
		if(LevelController.Instance().HP <= 5){
				iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.5f,1.5f,1.2f),"time",0.6,"looptype",iTween.LoopType.pingPong));	
		}
	}
}
