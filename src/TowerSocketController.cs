/*
 * A touchable build spot holding at most one tower. A touch end deselects any skill and reports
 * this socket to LevelController; build, sell and upgrade calls then act on the held tower.
 * Building loads a prefab by name from Resources, parents it here and hides the base sprite, and
 * selling shows the sprite again.
 */
using UnityEngine;

public class TowerSocketController : MonoBehaviour 
{
	TouchZone tzone;
	
	bool isHereTower;
	ITower tower;
	
	tk2dSprite baseSprite;
	
	
	void Awake()
	{
		tzone = GetComponent<TouchZone>();
		tzone.onTouchBegin += OnTouchBegin;
		tzone.onTouchEnd += OnTouchEnd;
		
		baseSprite = GetComponentInChildren<tk2dSprite>();
	}
	
	void Start()
	{
		Vector3 pos = transform.position;
		// z grows with y: a socket at y 200 gets 2 added to its z.
		pos.z += pos.y*0.01f;
		transform.position = pos;
	}
	
	void OnTouchBegin(TouchZone z)
	{
		
	}
	void OnTouchEnd(TouchZone z)
	{
		OnSocketSelected();
	}
	
	
	
	void OnSocketSelected()
	{
		SkillController.Instance().DeselectSkill();
		LevelController.SelectSocket(this);
	}
	
	public void BuildTower(string towerName)
	{
		// Building over an existing tower destroys the old one first.
		if(isHereTower)
			Destroy(tower.gameObject);
		
		isHereTower = true;
		
		GameObject o = Instantiate(Resources.Load(towerName)) as GameObject;
		o.transform.position = transform.position;
		o.transform.parent = transform;
		
		baseSprite.renderer.enabled = false;
		
		// tower stays null if the loaded prefab has no ITower component.
		tower = o.GetComponent(typeof(ITower)) as ITower;
	}
	
	public void SellTower()
	{
		Destroy(tower.gameObject);
		isHereTower = false;
		baseSprite.renderer.enabled = true;
	}
	public void UpgradeTower()
	{
		tower.Upgrade();
	}
	
	public ITower GetTower() { return tower; }
	public bool IsHereTower() { return isHereTower; }
}
