/*
 * Pages through a list of tutorial transforms with Next and Skip buttons. Only the current page
 * sits at its local origin; the others are moved 50 units up. With a dialog assigned, the tutorial
 * starts 100 units higher and moves back down when the dialog reports ready. On the last page Next
 * becomes an exit that reloads the scene, while Skip slides the tutorial aside.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour
{
    public TouchZone                button_Next, button_Skip;
    public List<Transform>          pages;
    int                             currentPage = 0;
    
    public DialogController dial;
    public GameObject dim;
    
    void Start()
    {
        if (dial != null)
        {
            // Raised until OnDialogReady lowers it by the same 100 units.
            transform.position += Vector3.up * 100;
            dial.onDialogReady += OnDialogReady;    
        }
        
        button_Next.onTouchEnd += OnButtonNext;
        button_Skip.onTouchEnd += OnButtonSkip;
        
        SetPage(currentPage);
    }
    
    void Update ()
    {
        
    }
    
    void OnDialogReady()
    {
        transform.position -= Vector3.up * 100;
    }
    
    /// <summary>
    /// Example with three pages and id 1: pages 0 and 2 move to (0, 50, 0) and page 1 moves to the
    /// origin.
    /// </summary>
    void SetPage(int id)
    {
        for (int i = 0; i < pages.Count; ++i)
        {
            if (i == id)
            {
                pages[i].localPosition = Vector3.zero;
            }
            else
            {
                pages[i].localPosition = Vector3.up * 50;
            }
        }
    }
    
    void OnButtonNext(TouchZone z)
    {
        currentPage++;
        if (currentPage < pages.Count)
        {
            // Reaching the final page removes Skip and relabels Next.
            if (currentPage == pages.Count - 1)
            {
                // Change button_Next to an exit button
                button_Skip.onTouchEnd = null;
                Destroy(button_Skip.gameObject);
                tk2dTextMesh label = button_Next.GetComponent<tk2dTextMesh>();
                label.text = "EXIT";
                label.Commit();    
            }
            SetPage(currentPage);
        }
        else
        {
            // Pressing Next on the last page reloads the current scene.
            Application.LoadLevel(Application.loadedLevelName);
            iTween.MoveTo (gameObject, iTween.Hash("position", new Vector3(50, 0, 0), "time", 1 ));
        }
    }
    
    void OnButtonSkip(TouchZone z)
    {
        // Skip only moves the tutorial to x 50 over one second, without destroying it or reloading
        // the scene.
        iTween.MoveTo (gameObject, iTween.Hash("position", new Vector3(50, 0, 0), "time", 1 ));
    }
}
