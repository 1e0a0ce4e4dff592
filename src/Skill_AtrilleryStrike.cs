/*
 * Skill that fires mortar shells from the artillery slot at a clicked ground point. UseSkill turns
 * the screen position into a world hit point and starts ArtilleryAttack. ArtilleryAttack places a
 * marker, then launches nClusters shells along a three-point iTween arc. On arrival each shell
 * calls OnMissleHit with one shared damage event. Unlocked skills read in Start raise damage,
 * lower timer and add shells.
 */
using UnityEngine;
using System.Collections;

public class Skill_AtrilleryStrike : ISkill {
	public GameObject pointHit;
	int i;
	Vector3 posPoint, hitPosition;
	int nClusters = 1;
	public float splashRadius = 3.0f;
	public float splashDamage = 10.0f;
	
	protected override void Start ()
	{
		base.Start();
		
		// These checks stack. With skills 70 to 73 unlocked, damage is 10 × 1.5 × 1.5 = 22.5 and
		// timer drops by 10. Skill 73 also overrides skill 72's shell count with 3.
		if(GameData.GetSkillByID(70).bUnlocked)
		{
			splashDamage *= 1.5f;
		}
		
		if(GameData.GetSkillByID(71).bUnlocked)
		{
			timer -= 5;
		}
		
		if(GameData.GetSkillByID(72).bUnlocked)
		{
			nClusters = 2;
		}
		
		if(GameData.GetSkillByID(73).bUnlocked)
		{
			splashDamage*=1.5f;
			timer -= 5;
			nClusters = 3;
		}
	}
	
	public override void UseSkill( Vector3 pos )
	{
		
		posPoint = pos;
		base.UseSkill(pos);
		
			// pos is used as a screen point, and the raycast reaches at most 100 units.
			Ray ray = Camera.mainCamera.ScreenPointToRay(pos);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100))
			{
				StartCoroutine( ArtilleryAttack(hit.point) );
				
			}
			else
			{
				print ("no hit?");	
			}
		
	}
	
	IEnumerator ArtilleryAttack(Vector3 pos)
	{
		
		hitPosition = pos;
		Instantiate(pointHit, hitPosition, Quaternion.identity);
		
		CDamageEvent dam = new CDamageEvent(splashDamage, EDamageType.Physical);
		
		SoundController.PlayAudioClip(clip_use);
		
		Vector3 hitPos = pos;
		Vector3 attackPos = SkillController.Instance().artillerySlot.position;
		// The hit point takes the slot's z, so the shot vector stays in the slot's plane.
		hitPos.z = attackPos.z;
		
		Vector3 shotVector = hitPos - attackPos;
		
		for (int i=0; i<nClusters;i++){
			
			Vector3 rndPos = Random.onUnitSphere * 1.25f;
			rndPos.z = 0;
			
			IAttackHit shell = Instantiate(Resources.Load("Other/Mortar", typeof(IAttackHit))
			,attackPos, Quaternion.identity) as IAttackHit;
			// Each shell becomes a child of this skill object and gets splashRadius as its blast
			// radius.
			shell.transform.parent = transform;
			shell.SetRadius(splashRadius);
			
			Vector3[] trajectory = new Vector3[3];
		
			trajectory[0] = attackPos;
			// The midpoint lies halfway along the shot and 35 units up, forming the arc. For
			// example, slot (0,0,0) and hit (10,0,0) give the path (0,0,0), (5,35,0), (10,0,0).
			trajectory[1] = attackPos + shotVector * 0.5f + (Vector3.up*35);
			trajectory[2] = attackPos + shotVector;
			
			// Each shell flies for 2 s at linear speed, and every shell in the volley receives the
			// same dam instance.
			iTween.MoveTo ( shell.gameObject,   iTween.Hash(
                                       "time", 2,
                                       "path", trajectory,
                                       "oncompletetarget", shell.gameObject,
                                       "oncomplete", "OnMissleHit",
									   "oncompleteparams", dam,
                                       "orienttopath", true,
                                       "easetype", iTween.EaseType.linear
            ));
			
			// Shells are spaced 0.1–0.3 s apart.
			yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
			Debug.Log("Heeee");
		}
		
	}
	
}
