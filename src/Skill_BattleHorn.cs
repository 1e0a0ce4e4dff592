/*
 * When the skill is released, runs the base use logic, plays the sound and adds a PowerSkillHorn
 * to every ITower found in the scene.
 */
using UnityEngine;

public class Skill_BattleHorn : ISkill {
	
	public float attackSpeedModifer = 0.1f;

	Vector3 pos;
	
	protected override void OnSkillRelease()
	{
		base.UseSkill(pos);
		SoundController.PlayAudioClip(clip_use);
		ITower[] towers = FindObjectsOfType(typeof(ITower)) as ITower[];
		
		foreach(ITower tower in towers)
		{
			tower.gameObject.AddComponent<PowerSkillHorn>();
		}
		
	}
	
}
