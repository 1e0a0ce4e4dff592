/*
 * In Awake, it swaps the tk2d sprite for the START_BATTLE frame that matches the saved curLang. A
 * missing or unmatched language leaves the sprite as authored. In Start, it places the sprite at a
 * fixed local position.
 */
using UnityEngine;

public class TapBattlePos : MonoBehaviour
{
	private tk2dBaseSprite s;
	
	void Awake(){
		
		s = GetComponent<tk2dBaseSprite>();
		string lang = PlayerPrefs.GetString("curLang");
		switch( lang )
		{
		case "Polish":
			s.spriteId = s.GetSpriteIdByName("START_BATTLE_POL");
			Debug.Log ("POL");
				
        	break;
			
        case "Spanish":
			s.spriteId = s.GetSpriteIdByName("START_BATTLE_ESP");
        	break;
			
        case "English":
			s.spriteId = s.GetSpriteIdByName("START_BATTLE 1");
			
        	break;
			
        case "French":	
			s.spriteId = s.GetSpriteIdByName("START_BATTLE_FR");
			
        	break;
			
        case "German":
			s.spriteId = s.GetSpriteIdByName("START_BATTLE_GER");
			
        	break;
			
        case "Russian":
			s.spriteId = s.GetSpriteIdByName("START_BATTLE_RUS");
			break;
		}
	
	}
	
	void Start(){
		
	
		
		// The z value comes from the world position but is written into the local position. The
		// two agree only when the parent adds no z offset or scale.
		transform.localPosition = new Vector3(-7.976026f, -17.26385f, transform.position.z);
		
	}
}
