// Stand-in for the tk2d sprite toolkit: one frame of an animation clip; an event frame calls the sprite's
// animationEventDelegate when it is shown.
using System;

[Serializable]
public class tk2dSpriteAnimationFrame {
	public int spriteId;
	public bool triggerEvent;
	public int eventInt;
}
