/*
 * Holds the single armed skill and its cursor. ActivateSkill arms, swaps or toggles off a skill,
 * scales its glow with iTween and switches LevelController's selection mode. A later background
 * tap reaches UseSkill through LevelController, which fires the skill at that point and disarms
 * it. While some skills are armed, OnGUI draws a texture on the mouse.
 */
using UnityEngine;

public class SkillController : MonoBehaviour
{
    static SkillController _instance;
    ISkill activeSkill;
    public Transform artillerySlot;

    private bool isCustomCursor = false;
    public Texture2D shot;
    public Texture2D slow;
    Texture2D cursorTexture;
    void OnGUI()
    {
        if (isCustomCursor)
        {
            // GUI y runs downward, so the mouse y is flipped against Screen.height. The -50
            // offsets centre the 100x100 image on the pointer.
            GUI.Label(new Rect(Input.mousePosition.x -50, Screen.height - Input.mousePosition.y -50, 100, 100), cursorTexture);
        }
    }

    public static SkillController Instance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(SkillController)) as SkillController;
        }
        return _instance;
    }
    
    void Awake()
    {
        _instance = this;
    }
    
    /// <summary>
    /// Choosing the armed skill again disarms it. Choosing another skill disarms the old one first,
    /// so only one glow is scaled up at a time.
    /// </summary>
    public void ActivateSkill(ISkill s)
    {
        if (activeSkill == null)
        {
            activeSkill = s;
            SelectSkill();
        }
        else if (activeSkill == s)
        {
            DeselectSkill();
        }
        else
        {
            DeselectSkill();
            activeSkill = s;
            SelectSkill();
        }
    }

    void SelectSkill()
    {
        iTween.ScaleTo(activeSkill.glow, iTween.Hash("time", 0.3f, "scale", Vector3.one, "easetype", iTween.EaseType.easeOutSine));
        LevelController.Instance().SelectionType(LevelController.ESelectionType.Skill);

        // Cursor textures are chosen by the skill's name, and only these two names turn the custom
        // cursor on.
        if (activeSkill.name == "S_Art")
        {
            cursorTexture = shot;
            isCustomCursor = true;
        }
        if (activeSkill.name == "S_Rune")
        {
            cursorTexture = slow;
            isCustomCursor = true;
        }
    }
    
    public void DeselectSkill()
    {
        // Clears the static ready flag on ISkill on every call, even when no skill is armed.
        ISkill.isSkillReady = false;
        
        if (activeSkill != null)
        {
            iTween.ScaleTo(activeSkill.glow, iTween.Hash("time", 0.3f, "scale", Vector3.one * 0.01f, "easetype", iTween.EaseType.easeInSine));
            activeSkill = null;    
            LevelController.Instance().SelectionType(LevelController.ESelectionType.None);
        }
        isCustomCursor = false;
    }
    
    public void UseSkill(Vector3 pos)
    {
		// Fires the armed skill at the tapped position, then disarms it.
		activeSkill.UseSkill(pos);
		print("Skille");
        DeselectSkill();
        LevelController.Instance().SelectionType(LevelController.ESelectionType.None);
    }
}
