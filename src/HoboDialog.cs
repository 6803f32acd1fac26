/*
 * Shows a speech window with given text by firing animator triggers. The window closes itself
 * after a set number of seconds, or immediately through CloseDialog. The single instance is
 * reachable through a static field.
 */
using System.Collections;
using System.Collections.Generic;
using GeneralScripts;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using GeneralScripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class HoboDialog : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static HoboDialog Instance;
    public GameObject textObject;

    private Text hoboText;
    private Animator animator;
    private int dialogLifeTime = 6;

    private void Awake()
    {
        Instance = this;
        animator = gameObject.GetComponent <Animator>();
    }

    private void Start()
    {
      
    }

    IEnumerator HoboDialogDuration()
    {
        // dialogLifeTime is read when the wait begins, and ShowDialog sets it before starting this
        // coroutine.
        yield return new WaitForSeconds(dialogLifeTime);
        animator.SetTrigger("closeWindow");
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// duration is in seconds and replaces the stored lifetime. Each call replaces the earlier
    /// close timer with its own.
    /// </summary>
    public void ShowDialog(string text, int duration)
    {
        StopAllCoroutines();
        dialogLifeTime = duration;
        // The Text component is fetched again on every call, so textObject can be changed between
        // calls.
        hoboText = textObject.GetComponent<Text>();
        hoboText.text = text;
        animator.SetTrigger("openWindow");
        StartCoroutine(HoboDialogDuration());
    }    
    
    public void CloseDialog()
    {
        // Cancels any pending automatic close, so a second closeWindow trigger does not fire
        // later.
        StopAllCoroutines();
        animator.SetTrigger("closeWindow");
    }


}
