/*
 * Plays a scripted conversation between two portraits, using speech clouds and voice clips. Awake
 * hides every cloud, moves both portraits out of view and clears the tutorial, arrow and
 * level-music flags. DialogSequence then slides the portraits up in turn, shows the first cloud
 * and only then hooks taps on the touch zone. Each tap or Next press hides the current cloud and
 * shows the next one with the next clip. After the last cloud, or on Skip, EndDialog slides the
 * portraits away, calls onDialogReady, sets the flags back and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DialogController : MonoBehaviour
{
    
    TouchZone zone;
    public TouchZone button_Next;
    public TouchZone button_Skip;
    public delegate void OnDialogReady();
    public OnDialogReady onDialogReady;

    GameObject igc;
    public GameObject d_Commander;
    public GameObject d_Officer;


    public List<Transform> clouds;
    public List<AudioClip> audios;

    public bool bCommanderStarts = true;
    public bool bStartAutomatic = true;
    /// <summary>
    /// Index of the cloud on screen. audioIndex advances separately, once per cloud shown, so
    /// audios needs a clip for every cloud that gets shown.
    /// </summary>
    int currentCloud;
    int audioIndex;

    AudioClip curDialogClip;
    bool isOnButtonNext;

    public bool isDialogOver;
    void Awake()
    {
        igc = GameObject.FindWithTag("InGameMenu");

        SkillController.Instance().DeselectSkill();
        TutorialLiveScript.isReady = false;
        ArrowOL.isArrowReady = false;
        LevelController.isMusicOnLevelPlaying = false;

        foreach (var item in clouds)
        {
            HideCloud(item);
        }
        // This 5-unit offset is undone by the MoveBy calls in DialogSequence and reapplied in
        // EndDialog, so all three must stay in step.
        d_Commander.transform.position += Vector3.down * 5;
        d_Officer.transform.position += Vector3.down * 5;
        zone = GetComponentInChildren<TouchZone>();
    }

    void Start()
    {
        igc.GetComponent<InGameMenuController>().escTrue = false;
        if (bStartAutomatic)
        {
            StartCoroutine(DialogSequence());
        }
        else
        {
            // With bStartAutomatic off, taps stay disabled until StartDialogSequence turns the
            // collider back on.
            zone.collider.enabled = false;
        }
        if(button_Next != null)
        button_Next.onTouchEnd += new TouchZone.OnTouchEventDelegate(OnButtonNext);

        if (button_Skip != null)
        button_Skip.onTouchEnd += new TouchZone.OnTouchEventDelegate(OnButtonSkip);
    }

    public void StartDialogSequence()
    {
        igc.GetComponent<InGameMenuController>().escTrue = false;
        SkillController.Instance().DeselectSkill();
        LevelController.isMusicOnLevelPlaying = false;
        StartCoroutine(DialogSequence());
        this.zone.collider.enabled = true;
    }

    IEnumerator DialogSequence()
    {
        if (bCommanderStarts)
        {
            iTween.MoveBy(d_Commander, Vector3.up * 5, .5f);
            // Waits 0.6 s, which is longer than the 0.5 s tween, so the second portrait starts
            // moving only after the first has arrived.
            yield return new WaitForSeconds(.6f);
            iTween.MoveBy(d_Officer, Vector3.up * 5, .5f);
        }
        else
        {
            iTween.MoveBy(d_Officer, Vector3.up * 5, .5f);
            yield return new WaitForSeconds(.6f);
            iTween.MoveBy(d_Commander, Vector3.up * 5, .5f);
        }
        yield return new WaitForSeconds(.6f);

        // Hooked only after both portraits arrive, so a tap during the entrance does nothing.
        zone.onTouchEnd += new TouchZone.OnTouchEventDelegate(OnZoneClicked);
        ShowCloud(clouds[currentCloud]);
    }

    void OnZoneClicked(TouchZone z)
    {
        Debug.Log("Zone clicked");
        StopCoroutine("isDialOver");
        isOnButtonNext = true;

        SoundController.StopAudioClip(curDialogClip);

        HideCloud(clouds[currentCloud]);
        currentCloud++;
        if (currentCloud < clouds.Count)
        {
            ShowCloud(clouds[currentCloud]);
        }
        else
        {
            // The zone handler is cleared before EndDialog, so later taps cannot index past the
            // end of clouds.
            zone.onTouchEnd = null;
            StartCoroutine(EndDialog());
        }
    }

    IEnumerator EndDialog()
    {
        Debug.Log("End dialog");
        // Next and Skip are cleared too, so a tap during the exit neither passes the last cloud nor
        // ends the dialog twice.
        if (button_Next != null) button_Next.onTouchEnd = null;
        if (button_Skip != null) button_Skip.onTouchEnd = null;
        iTween.MoveBy(d_Officer, Vector3.down * 5, .5f);
        // The 0.3 s wait lets the two exits overlap, and the 0.65 s wait outlasts the second 0.5 s
        // tween before the callback runs.
        yield return new WaitForSeconds(.3f);
        iTween.MoveBy(d_Commander, Vector3.down * 5, .5f);
        yield return new WaitForSeconds(.65f);
        if (onDialogReady != null)
        {
            onDialogReady();
        }
        SoundController.StopAudioClip(curDialogClip);
        TutorialLiveScript.isReady = true;

        StopCoroutine("isDialOver");

        ArrowOL.isArrowReady = true;
        // Level music and the in-game menu's escTrue are restored only for dialogs that started
        // automatically.
        if (bStartAutomatic)
        {
            LevelController.isMusicOnLevelPlaying = true;
        }
        isDialogOver = true;
        if (bStartAutomatic)
        {
            igc.GetComponent<InGameMenuController>().escTrue = true;
        }
        GameObject.Destroy(gameObject);
    }



    void ShowCloud(Transform t)
    {
        curDialogClip = audios[audioIndex];
        // Stopping the clip first restarts it if it is already playing.
        SoundController.StopAudioClip(curDialogClip);
        SoundController.PlayAudioClip(audios[audioIndex++]);

        // Clouds are hidden by moving them up 100 units and shown by moving them down 100, so each
        // ShowCloud must follow a HideCloud.
        t.position += Vector3.down*100;
    }

    IEnumerator isDialOver(AudioClip a)
    {

        // Advances after the clip's length, unless a zone tap has set isOnButtonNext in the
        // meantime.
        yield return new WaitForSeconds(a.length);
        if (!isOnButtonNext)
        {
            Debug.Log("nie przerwalo");
            OnButtonNextManual();
        }
        else
        {
            Debug.Log("przerwanie");
        }
    }

    void HideCloud(Transform t)
    {
        t.position += Vector3.up*100;
    }

    void OnButtonNext(TouchZone z)
    {
        Debug.Log("pn button next");
        SoundController.StopAudioClip(curDialogClip);

        HideCloud(clouds[currentCloud]);
        currentCloud++;
        if (currentCloud < clouds.Count)
        {
            ShowCloud(clouds[currentCloud]);
        }
        else
        {
            zone.onTouchEnd = null;
            StartCoroutine(EndDialog());
        }
    }

    void OnButtonNextManual()
    {
        Debug.Log("manual button next");
        SoundController.StopAudioClip(curDialogClip);

        HideCloud(clouds[currentCloud]);
        currentCloud++;
        if (currentCloud < clouds.Count)
        {
            ShowCloud(clouds[currentCloud]);
        }
        else
        {
            zone.onTouchEnd = null;
            StartCoroutine(EndDialog());
        }
    }

    void OnButtonSkip(TouchZone z)
    {
        Debug.Log("Skip");
        // Skip hides only the current cloud, because the earlier ones are already hidden and the
        // later ones were never shown.
        HideCloud(clouds[currentCloud]);
        zone.onTouchEnd = null;
        StartCoroutine(EndDialog());
    }

}
