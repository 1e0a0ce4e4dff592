/*
 * Builds the level map when the scene starts and handles the map's navigation buttons. Start takes
 * each point's unlock state and level id from AppController, hides every stone, reward and path
 * dot, and makes a point tappable if it is the first, is unlocked, or follows an unlocked point.
 * It then reveals the map as an animation: for each unlocked point it draws the path dots one by
 * one, waits for that drawing to finish, shows the next stone, and sets a bronze, silver or gold
 * reward sprite from the level's starsBase of 1, 2 or 3. Skills and Return Map slide the map and
 * skills panels 30 units right or left, and a short lock delays the state flag that decides which
 * way a slide may go.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;

public class MapController : MonoBehaviour 
{
	
	/// <summary>
	/// Serializable so that points can be set up in the inspector. id is excluded from
	/// serialization, so it stays -1 until Init runs.
	/// </summary>
	[System.Serializable]
	public class CMapPoint
	{
		[System.NonSerialized]
		public int id = -1;
		public string name;
		
		public bool				bUnlocked;
		public List<Renderer> 	points;
		public Renderer 		stone;
		public GameObject 		mapButtons;
		
		private TouchZone 		zone;
		
		public tk2dSprite reward;
		/// <summary>
		/// These sprite ids are static, so they are read once in Start and shared by every point.
		/// </summary>
		public static int id_bronze;
		public static int id_silver;
		public static int id_gold;
		
		/// <summary>
		/// Must run before Activate, because Activate subscribes through the zone that is cached
		/// here.
		/// </summary>
		public void Init(int i)
		{
			zone	= stone.GetComponent<TouchZone>();
			id	= i;
		}
	
		public void OnStoneClicked(TouchZone z)
		{
			// If no buttons object is assigned, it is found by its "MapButtons" tag the first time
			// a stone is clicked.
			if(mapButtons == null)	mapButtons = GameObject.FindGameObjectWithTag("MapButtons");
			
			mapButtons.gameObject.SetActiveRecursively(false);
			// The level is loaded by the id given to Init, which comes from AppController's level
			// list, not from the point's list index.
			AppController.SafeLoadLevel(id);
		}

		public void Activate()
		{
			zone.onTouchEnd += OnStoneClicked;
		}
	}
	
	public TouchZone 		zone_ReturnMenu, zone_returnMap, zone_Skills, zone_Ency;
	public GameObject 		go_map, go_skills, go_help;
	
	public GameObject 		menuInterface;
	
	public GameObject		glowExit, glowSkills, glowEncy, updateButtons;
	
	public List<CMapPoint> 	mapPoints;

	public AudioClip 		clipClick, clipStone;
	public List<AudioClip> 	clipsPath;

	private bool 			bSkillsActive = false;
	
	public SkillMenuController 	skillMenu;
	
	private float 			timeToPaintPath = 0.03f;


	IEnumerator Start()
	{
		iTweenPath.pathLengths.Clear();
		zone_ReturnMenu.onTouchEnd	+= OnZoneReturnMenuUP;
		zone_ReturnMenu.onTouchBegin+= OnZoneReturnMenuDown;
		
		zone_Skills.onTouchBegin	+= OnZoneSkillsDown;
		zone_Skills.onTouchEnd 		+= OnZoneSkillsUp;
		

		zone_Ency.onTouchBegin		+= OnZoneEncyDown;
		zone_Ency.onTouchEnd 		+= OnZoneEncyUp;
		zone_returnMap.onTouchEnd	+= OnZoneReturnMapUp;
		
		// All three ids are looked up on the first point's reward sprite, so the list must contain
		// at least one point.
		CMapPoint.id_bronze = mapPoints[0].reward.GetSpriteIdByName("R_Bronze");
		CMapPoint.id_silver = mapPoints[0].reward.GetSpriteIdByName("R_Silver");
		CMapPoint.id_gold   = mapPoints[0].reward.GetSpriteIdByName("R_Gold");
		
		for (int i = 0; i < mapPoints.Count; i++)
		{
			mapPoints[i].bUnlocked 				= AppController.IsLevelUnlocked(i);
			mapPoints[i].stone.enabled			= false;
			mapPoints[i].reward.renderer.enabled	= false;
			mapPoints[i].Init(AppController.Instance().levels[i].id);
		
			// For example, if point 2 is locked but point 1 is unlocked, point 2 still becomes
			// tappable, so the next unplayed level can be started. Point 0 is always tappable.
			if(mapPoints[i].bUnlocked)
			{
				mapPoints[i].Activate();
			}
			else if(i >= 1 && mapPoints[i - 1].bUnlocked)
			{
				mapPoints[i].Activate();
			}  
			
			else if(i == 0)			mapPoints[i].Activate();
			
			foreach(Renderer r in mapPoints[i].points)
			{
				r.enabled = false;
			}
		}
		
		SoundController.PlayAudioClip(clipStone,0.3f);
		mapPoints[0].stone.enabled = true;
		
		for (int i = 0; i < mapPoints.Count; i++)
		{
			if( mapPoints[i].bUnlocked)
			{
				StartCoroutine(ShowLine(mapPoints[i].points));
				// This wait matches ShowLine's total time: 10 dots at 0.03 s each gives 0.3 s, so
				// the next stone appears just as the path finishes.
				yield return new WaitForSeconds(timeToPaintPath * mapPoints[i].points.Count);
				
				if( i + 1 != mapPoints.Count)
				{
					mapPoints[i+1].stone.enabled = true;
					SoundController.PlayAudioClip(clipStone,0.3f);
				}
				
				// Levels are indexed by the point's id minus 3, e.g. a point with id 5 reads
				// levels[2].
				switch(AppController.Instance().levels[mapPoints[i].id - 3].starsBase )
				{	
				case 0:
				{
					mapPoints[i].reward.renderer.enabled = false;
					break;
				}
				
				case 1:
				{
					
					
					mapPoints[i].reward.renderer.enabled = true;
					mapPoints[i].reward.spriteId = CMapPoint.id_bronze; // *0
					
					break;
				}
				case 2:
				{
					mapPoints[i].reward.renderer.enabled = true;
					mapPoints[i].reward.spriteId =  CMapPoint.id_silver; // *1
					break;
				}
				case 3:
				{
					mapPoints[i].reward.renderer.enabled = true;
					mapPoints[i].reward.spriteId =  CMapPoint.id_gold; // *2
					break;
				}
				}
			}
			else if( i > 1 && mapPoints[i-1].bUnlocked)
			{
				mapPoints[i].stone.enabled = true;
				
				
				switch(AppController.Instance().levels[mapPoints[i].id - 3].starsBase )
				{
				case 0:
				{
					mapPoints[i].reward.renderer.enabled = false;
					break;
				}
				
				case 1:
				{
					mapPoints[i].reward.renderer.enabled = true;
					mapPoints[i].reward.spriteId = CMapPoint.id_bronze; // *0
					
					break;
				}
				case 2:
				{
					mapPoints[i].reward.renderer.enabled = true;
					mapPoints[i].reward.spriteId =  CMapPoint.id_silver; // *1
					break;
				}
				case 3:
				{
					mapPoints[i].reward.renderer.enabled = true;
					mapPoints[i].reward.spriteId = CMapPoint.id_gold; // *2
					break;
				}
				}
				SoundController.PlayAudioClip(clipStone,0.3f);
			}
		}
	}
	
	/// <summary>
	/// Enables the renderers in list order, playing a random path clip at 0.2 volume for each and
	/// pausing 0.03 s between them.
	/// </summary>
	private IEnumerator ShowLine (List<Renderer> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			Renderer r = list[i];
			r.enabled = true;

			SoundController.PlayRandomClip(ref clipsPath,0.2f);
			
			yield return new WaitForSeconds(timeToPaintPath);
		}
	}
	
	
	#region OnEnc
	private void OnZoneEncyDown(TouchZone z)
	{
		Debug.Log("Ency Down");
		glowEncy.gameObject.active = true;
	}
	
		
	private void OnZoneEncyUp(TouchZone z)
	{
		AppController.SafeLoadLevel("Encyklo");
	}	
	#endregion	
	
	#region OnMenu
	private void OnZoneReturnMenuDown(TouchZone z)
	{
		glowExit.gameObject.active = true;
	}
	

	private void OnZoneReturnMenuUP(TouchZone z)
	{
		SoundController.PlayAudioClip(clipClick);
		AppController.SafeLoadLevel("02_Menu");
	}
	#endregion
	
	#region OnMap
	private void OnZoneReturnMapUp(TouchZone z)
	{
		if(bSkillsActive)
		{
			// A zero duration makes the slide happen at once; this undoes the 30-unit right shift
			// done by OnZoneSkillsUp.
			iTween.MoveBy(go_map,Vector3.left * 30f,0f);
			iTween.MoveBy(go_skills,Vector3.left * 30f,0f);
			StartCoroutine(SkillLock(false));
			skillMenu.HidePanel();
		}
	}
	#endregion
	
	#region OnSkills
	private void OnZoneSkillsDown(TouchZone z)
	{
		glowSkills.gameObject.active = true;
	}
	
	private void OnZoneSkillsUp (TouchZone z)
	{
		glowSkills.gameObject.active = false;
		if(!bSkillsActive)
		{
			iTween.MoveBy(go_map,Vector3.right * 30f,0f);
			iTween.MoveBy(go_skills,Vector3.right * 30f,0f);
			StartCoroutine(SkillLock(true));
		}
	}
	
	/// <summary>
	/// The flag only changes 0.6 s after a slide starts, so during that time the Skills and Return
	/// Map handlers still see the old value.
	/// </summary>
	private IEnumerator SkillLock(bool b)
	{
		yield return new WaitForSeconds(0.6f);
		bSkillsActive = b;		
	}
	#endregion
	
	/// <summary>
	/// Hides the update buttons before reloading the map scene.
	/// </summary>
	private void MapExit()
	{
		updateButtons.gameObject.SetActiveRecursively(false);
		AppController.SafeLoadLevel("03_Map");
	}
	
}
