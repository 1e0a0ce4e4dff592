// Stand-in for the tk2d sprite toolkit: an animation clip (name, frames per second, frames, looped or once).
using System;

[Serializable]
public class tk2dSpriteAnimationClip {
	public enum WrapMode { Loop, Once }

	public string name;
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode = WrapMode.Loop;
}
