/*
 * Raycasts the clicked screen point. On a hit, plays the sound and spawns the rune object at that
 * point.
 */
using UnityEngine;

public class Skill_RuneSmash : ISkill {
	
	public override void UseSkill( Vector3 pos )
	{
		base.UseSkill(pos);
		Ray ray = Camera.mainCamera.ScreenPointToRay(pos);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit, 100))
		{
			RuneAttack(hit.point);
			
		}
		else
		{
			print ("no hit?");	
		}
		
	}
	
	void RuneAttack( Vector3 pos)
	{
		SoundController.PlayAudioClip(clip_use);
		Vector3 hitPos = pos;
		Vector3 attackPos = SkillController.Instance().artillerySlot.position;
		// The spawn point takes the artillery slot's z, keeping the rune in that plane.
		hitPos.z = attackPos.z;
		
		Instantiate(Resources.Load("Other/Skill_Rune"), hitPos, Quaternion.identity);
	}
}
