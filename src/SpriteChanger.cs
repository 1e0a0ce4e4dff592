using UnityEngine;
using System.Collections;

public class SpriteChanger : MonoBehaviour {
	
	tk2dSprite sprite;
	int id;
	
	
	public float timer = 0;
	
	public string spriteName;
	
	// Use this for initialization
	IEnumerator Start () {
		sprite = GetComponentInChildren<tk2dSprite>();
		// The id is looked up before the wait, so the swap after timer is only an assignment.
		id = sprite.GetSpriteIdByName(spriteName);
		yield return new WaitForSeconds(timer);
		sprite.spriteId = id;
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
