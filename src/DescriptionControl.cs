/*
 * Intro panel that blocks play while shown. Enabling it sets menuOpen and canPlay and invokes
 * enableEvent. Jump or ActivateMenuButton clears menuOpen, invokes closeEvent, and 0.3 s later
 * hides the panel and clears canPlay. Ball and Paddle read these flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DescriptionControl : MonoBehaviour
{
    public UnityEvent enableEvent;
    public UnityEvent closeEvent;

    public Ball ballScript;
    public bool menuOpen;
    public bool canPlay;

    void OnEnable()
    {
        menuOpen = true;
        canPlay = true; 
        enableEvent.Invoke();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Jump") && menuOpen == true)
        {
            menuOpen = false;
            closeEvent.Invoke();
            StartCoroutine(ExecuteAfterTime());            
        }
    }

    /// <summary>
    /// The delay lets closing effects play; canPlay only clears after it.
    /// </summary>
    IEnumerator ExecuteAfterTime()
    {
        yield return new WaitForSeconds(.3f);
        this.gameObject.SetActive(false);
        canPlay = false;
    }

    public void ActivateMenuButton()
    {

        menuOpen = false;
        closeEvent.Invoke();
        StartCoroutine(ExecuteAfterTime()); 


    }
}
