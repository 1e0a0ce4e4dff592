/*
 * A button that toggles game speed between normal and double through AppController.SetAppSpeed.
 * Each tap disarms any skill and swaps the sprite to show the other option.
 */
using UnityEngine;

public class SpeedController : MonoBehaviour
{
    TouchZone zone;
    public tk2dSprite sprite;
    int id_play;
    int id_ff;
    
    bool bNormalSpeed = true;
    
    void Start ()
    {
        zone = GetComponent<TouchZone>();
        // Sprite ids are looked up by name once, so each tap only swaps the id.
        id_play = sprite.GetSpriteIdByName("play");
        id_ff = sprite.GetSpriteIdByName("FF");
        
        zone.onTouchEnd += OnTouchZoneClick;
    }
    
    void OnTouchZoneClick(TouchZone z)
    {
        SkillController.Instance().DeselectSkill();
        if (bNormalSpeed)
        {
            bNormalSpeed = false;
            // At double speed the icon shows play, the option to go back to normal.
            sprite.spriteId = id_play;
            AppController.SetAppSpeed(2);
        }
        else
        {
            bNormalSpeed = true;
            sprite.spriteId = id_ff;
            AppController.SetAppSpeed(1);
        }
    }
}
