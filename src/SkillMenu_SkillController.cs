/*
 * One skill button: holds its skill id, sprite id and optional prevButton, and shows ownership
 * through the r_seal renderer.
 */
using UnityEngine;

public class SkillMenu_SkillController : MonoBehaviour 
{
	public int skillID = -1;
	public Renderer r_seal;
    public GameObject r_ColorSkill;
	public int spriteID;
    public SkillMenu_SkillController prevButton;
	
	public TouchZone zone;
	
	void Awake()
	{
		zone = GetComponent<TouchZone>();
	}
	
	public int GetSkillSpriteID()
	{
		return spriteID;
	}

	public void SetSeal(bool b)
	{
		r_seal.enabled = b;
	}
}
