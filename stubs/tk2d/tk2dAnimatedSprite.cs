// Stand-in for the tk2d sprite toolkit: a sprite that plays clips; each frame shown sets spriteId, an event
// frame calls animationEventDelegate, the end of a once clip calls animationCompleteDelegate.
using System.Collections.Generic;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite {
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationEventDelegate animationEventDelegate;
	public AnimationCompleteDelegate animationCompleteDelegate;

	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
	// The clip that Play() and PlayFromFrame(frame) play: the default clip, then the last one played.
	public int clipId;
	public bool playAutomatically;

	bool playing;
	float clipTime;
	int shown;
	int plays;

	// For the host: adds a clip whose frames show these sprites; the first clip also sets the sprite shown.
	public tk2dSpriteAnimationClip AddClip(string name, float fps, bool loop, params string[] spriteNames) {
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.fps = fps;
		clip.wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once;
		clip.frames = new tk2dSpriteAnimationFrame[spriteNames.Length];
		for(int i = 0; i < spriteNames.Length; i++) {
			clip.frames[i] = new tk2dSpriteAnimationFrame();
			clip.frames[i].spriteId = IdOf(spriteNames[i]);
		}
		clips.Add(clip);
		if(clips.Count == 1 && spriteNames.Length > 0) {
			spriteId = clip.frames[0].spriteId;
		}
		return clip;
	}

	void Start() {
		if(playAutomatically) {
			Play();
		}
	}

	public void Play() {
		PlayFromFrame(0);
	}

	public void Play(string name) {
		PlayFromFrame(name, 0);
	}

	public void PlayFromFrame(int frame) {
		Begin(clipId, frame);
	}

	public void PlayFromFrame(string name, int frame) {
		int id = clips.FindIndex(c => c.name == name);
		if(id < 0) {
			Debug.LogWarning("tk2dAnimatedSprite " + gameObject.name + ": no clip " + name);
			playing = false;
			return;
		}
		Begin(id, frame);
	}

	// Shows the clip's frame at once; its event, and the frames after it, come in Update.
	void Begin(int id, int frame) {
		plays++;
		clipId = id;
		playing = false;
		if(id < 0 || id >= clips.Count || clips[id].frames.Length == 0) {
			return;
		}
		tk2dSpriteAnimationClip clip = clips[id];
		int n = clip.frames.Length;
		frame = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop ? frame % n : Mathf.Min(frame, n - 1);
		clipTime = frame;
		shown = frame - 1;
		spriteId = clip.frames[frame].spriteId;
		playing = true;
	}

	void Update() {
		if(!playing) {
			return;
		}
		tk2dSpriteAnimationClip clip = clips[clipId];
		int n = clip.frames.Length;
		int play = plays;
		clipTime += Time.deltaTime * clip.fps;
		int now = (int)clipTime;
		while(shown < now && play == plays) {
			shown++;
			if(clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && shown >= n) {
				playing = false;
				if(animationCompleteDelegate != null) {
					animationCompleteDelegate(this, clipId);
				}
				return;
			}
			tk2dSpriteAnimationFrame frame = clip.frames[shown % n];
			spriteId = frame.spriteId;
			if(frame.triggerEvent && animationEventDelegate != null) {
				animationEventDelegate(this, clip, frame, shown % n);
			}
		}
	}
}
