/*
 * Picks the language variant of the "start here" sprite on Awake, based on the "curLang" string in
 * PlayerPrefs.
 */
using UnityEngine;
public class MapLangChangeSprite : MonoBehaviour {

	private tk2dBaseSprite s;
	
	
	private void Awake()
	{
		s = GetComponent<tk2dBaseSprite>();
		string cur 	= PlayerPrefs.GetString("curLang");
		
		UnityEngine.Debug.Log("cur " +  cur);
		
		// A missing key reads as an empty string, and an unknown language matches no case, so in
		// both cases the sprite set in the scene is kept.
		switch (cur)
		{
		case "Polish" :
		{
			s.spriteId = s.GetSpriteIdByName("START_HERE_POL");
			break;
		}
		case "Spanish":
		{
			s.spriteId = s.GetSpriteIdByName("START_HERE_ESP");
			break;	
		}
		case "English" :
		{
			s.spriteId = s.GetSpriteIdByName("START_HERE");
			break;
		}
		case "French"  :
		{
			s.spriteId = s.GetSpriteIdByName("START_HERE_FR");
			break;
		}
		case "German"  :
		{	
			s.spriteId = s.GetSpriteIdByName("START_HERE_GER");
			break;
		}
		case "Russian"  :
		{
			s.spriteId = s.GetSpriteIdByName("START_HERE_RUS");
			break;
		}	
		}
	}
}
