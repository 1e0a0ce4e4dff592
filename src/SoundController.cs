/*
 * A sound player that survives scene loads. The static helpers find the single SoundController and
 * play one-shot clips on its AudioSource. It also keeps the music on/off flag that LevelController
 * reads in Awake. Awake caches the AudioSource and marks the object to persist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Awake does not set this, so the first static call searches the scene and caches the result.
    /// </summary>
    static SoundController _instance;
    bool bMusic = true;
    
    AudioSource _audio;
    
    public static SoundController Instance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(SoundController)) as SoundController;
        }
        return _instance;
    }
    
    public static void PlayAudioClip(AudioClip c)
    {
        Instance().PlayClip(c);
    }
    
    public static void PlayAudioClip(AudioClip c, float vol)
    {
        Instance().PlayClip(c, vol);
    }
    
    public static void StopAudioClip(AudioClip c)
    {
        Instance().StopClip(c);
    }
    
    public static bool IsMusicActive()
    {
        return Instance().bMusic;
    }

    public static void SetMusic(bool b)
    {
        Instance().bMusic = b;
    }
    
    void Awake()
    {
        _audio = audio;
        DontDestroyOnLoad(gameObject);
    }
    
    public void PlayClip (AudioClip c)
    {
        _audio.PlayOneShot(c);
    }
    
    public void StopClip (AudioClip c)
    {
        _audio.Stop();
    }
    
    public void PlayClip (AudioClip c, float vol)
    {
        _audio.PlayOneShot(c, vol);
    }
    
    public static void PlayRandomClip (ref List<AudioClip> list)
    {
        // Random.Range with ints excludes the maximum, so id runs from 0 to Count-1. An empty list
        // gives id 0 and the indexer throws.
        int id = UnityEngine.Random.Range(0, list.Count);
        PlayAudioClip(list[id]);
    }
    
    public static void PlayRandomClip (ref List<AudioClip> list, float vol)
    {
        int id = UnityEngine.Random.Range(0, list.Count);
        PlayAudioClip(list[id], vol);
    }

    public void SetAudioVol(float v)
    {
        _audio.volume = v;
    }
}
