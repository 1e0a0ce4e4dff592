/*
 * Each frame this casts a ray from the mouse. When the left button is released over an object
 * tagged Enemy, it compares the collider's object name with known clone names. On a match, it
 * slides that enemy's info panel up 3.5 units, holds it, and slides it back. isReady allows only
 * one panel at a time, and DontDestroyOnLoad keeps this object alive across scene loads.
 */
using UnityEngine;
using System.Collections;

public class NameOfEnemy : MonoBehaviour {
	
	/// <summary>
	/// Cleared when a panel starts moving and set again once it has returned, about 4.5 seconds
	/// later. Clicks in between are ignored.
	/// </summary>
	private bool isReady = true;
	private Ray ray;
	private RaycastHit hit;
	
	/// <summary>
	/// One info panel per enemy type, matched by hand to clone names. For example, goblin1 serves
	/// Goblin(Clone), goblinFly serves Goblin_Flyer(Clone) and goblinChase serves
	/// Goblin_Racer(Clone).
	/// </summary>
	public Transform goblin1;
	public Transform goblinFly;
	public Transform goblinChase;
	public Transform Ogre_Shaman;
	public Transform Orc;
	public Transform Troll;
	public Transform Bat;
	public Transform Bug;
	public Transform Scorpion;
	public Transform Spider;
	public Transform Spider_Queen;
	public Transform Worm;
	public Transform Banshee;
	public Transform Ghoul;
	public Transform Mummy;
	public Transform Skeleton;
	public Transform Vampire_Bat;
	public Transform Zombie;
	public Transform Demon;
	public Transform Horror;
	public Transform Mage;
	public Transform Reaper;
	public Transform Spectre;
	public Transform Wight;
	
	/// <summary>
	/// The panel currently being moved, kept so both tweens act on the same object.
	/// </summary>
	private Transform panel;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The ray is rebuilt every frame, even without a click, and needs a Camera.main in the
		// current scene.
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Raycast runs first on every frame. The release check and isReady only decide whether
			// the hit is used.
			if(Physics.Raycast (ray, out hit) && Input.GetMouseButtonUp(0) && isReady){
			
			
				// The tag is read from hit.transform, which is the Rigidbody's object when there
				// is one. The names below come from the collider's own object.
				if(hit.transform.tag == "Enemy"){
				
				// Instantiate adds the (Clone) suffix, so enemies placed in the scene or renamed
				// match no branch and the click does nothing. The names differ, so at most one
				// branch matches.
				if(hit.collider.gameObject.name == "Goblin(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(goblin1));
				}
				
				if(hit.collider.gameObject.name == "Goblin_Flyer(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(goblinFly));
				}
				
				if(hit.collider.gameObject.name == "Goblin_Racer(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(goblinChase));
				}
				
				if(hit.collider.gameObject.name == "Ogre_Shaman(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Ogre_Shaman));
				}
				
				if(hit.collider.gameObject.name == "Orc(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Orc));
				}
				
				if(hit.collider.gameObject.name == "Troll(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Troll));
				}
				
				if(hit.collider.gameObject.name == "Bat(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Bat));
				}
				
				if(hit.collider.gameObject.name == "Bug(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Bug));
				}
				
				if(hit.collider.gameObject.name == "Scorpion(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Scorpion));
				}
				
				if(hit.collider.gameObject.name == "Spider(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Spider));
				}
				
				if(hit.collider.gameObject.name == "Spider_Queen(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Spider_Queen));
				}
				
				if(hit.collider.gameObject.name == "Worm(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Worm));
				}
				
				if(hit.collider.gameObject.name == "Banshee(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Banshee));
				}
				
				if(hit.collider.gameObject.name == "Ghoul(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Ghoul));
				}
				
				if(hit.collider.gameObject.name == "Mummy(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Mummy));
				}
				
				if(hit.collider.gameObject.name == "Skeleton(Clone)")
				{
					StartCoroutine(callInfoEnemyPanel(Skeleton));
				}
				
				// The remaining types follow the same pattern, each paired with the field of the
				// same name.
				if(hit.collider.gameObject.name == "Vampire_Bat(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Vampire_Bat));
				}
				
				if(hit.collider.gameObject.name == "Zombie(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Zombie));
				}
				
				if(hit.collider.gameObject.name == "Demon(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Demon));
				}
				
				if(hit.collider.gameObject.name == "Horror(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Horror));
				}
				
				if(hit.collider.gameObject.name == "Mage(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Mage));
				}
				
				if(hit.collider.gameObject.name == "Reaper(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Reaper));
				}
				
				if(hit.collider.gameObject.name == "Spectre(Clone)"){
					StartCoroutine(callInfoEnemyPanel(Spectre));
				}
				
				if(hit.collider.gameObject.name == "Wight(Clone)"){
					
					StartCoroutine(callInfoEnemyPanel(Wight));
				}
					
			}
		}
	}
	
	/// <summary>
	/// The moves are relative, so each panel must rest at its hidden spot. Because isReady blocks
	/// overlapping calls, the downward move always undoes the upward one.
	/// </summary>
	IEnumerator callInfoEnemyPanel(Transform tab){
		isReady = false;
		panel = tab;
		iTween.MoveBy(panel.gameObject,iTween.Hash("y",3.5f, "time", 1.5f));
		// Three seconds covers the 1.5-second rise plus 1.5 seconds on screen. The waits use
		// scaled time, so pausing the game holds isReady false until it resumes.
		yield return new WaitForSeconds (3f);
		iTween.MoveBy(panel.gameObject,iTween.Hash("y", -3.5f, "time", 1.5f));
		// Waits for the 1.5-second descent before accepting another click.
		yield return new WaitForSeconds (1.5f);
		isReady = true;
	}
}
