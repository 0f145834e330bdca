/*
 * Quits the application from either the Escape key or a click. A click is gated by the shared
 * m_bCanTransition flag. When a click sound is set, the click is deferred by PlayThrough until
 * that sound's length has passed.
 */
using UnityEngine;

public class Exit_Button : BaseButton {

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // WaitForSeconds runs on scaled time, so restoring a time scale of 1 keeps the delayed
        // quit in PlayThrough from stalling if time was left frozen at 0.
        Time.timeScale = 1;
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ButtonFunctionality();
        }
    }

    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();
    }

    /*
    dox:15a
    precons: button exists in game
    postcons: exits the application
    */
    protected override void OnMouseDown()
    {
        // Returns while a running PlayThrough holds m_bCanTransition false, so a second click
        // cannot start another delayed action on top of it.
        if (m_gData != null && !m_gData.m_bCanTransition)
            return;

        if (audio.isPlaying)
        {
            audio.Stop();

            if (m_bLoopMouseEnterAudio)
                audio.loop = false;
        }

        if (m_acMouseClickAudio != null)
        {
            audio.clip = m_acMouseClickAudio;
            audio.Play();
        }

        if (m_acMouseClickAudio != null)
        {
            StartCoroutine(PlayThrough(m_acMouseClickAudio.length));
        }
        else
        {
            if (m_pButtonManager != null)
            {
                m_pButtonManager.ButtonClicked();
            }
            else
            {
                ButtonFunctionality();
            }

            ResizeToNormal();
        }
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
    }

    public override void ButtonFunctionality()
    {
        Application.Quit();
    }
}
