/*
 * Leaves the current screen for a named scene, "Main Menu" by default. A click or Escape swaps
 * menus, clears the grade and run counters, switches the tagged music source to the main-menu clip
 * and loads the scene. A click is gated by m_bCanTransition and, when a click sound exists, waits
 * for that sound in the overridden PlayThrough.
 */
using UnityEngine;
using System.Collections;

public class Return_to_MainMenu : BaseButton {

    public GameObject m_menu;
    public GameObject m_newMenu;
    public AudioClip mainMenuAudio;
    public AudioSource audioObject;

    public string m_nNewScene = "Main Menu";

    protected override void Start()
    {
        base.Start();
        // The music player is the AudioSource on the object tagged "Audio", which is separate from
        // this button's own source used for click sounds.
        audioObject = GameObject.FindGameObjectWithTag("Audio").audio;
    }

    protected override void Update()
    {
        // Escape acts at once, skipping the transition gate and the click sound.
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
     precons: button is clicked
     postcons: directs to mainmenu
     */
    protected override void OnMouseDown()
    {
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
        if (m_menu != null)
            m_menu.SetActive(false);

        if (m_newMenu != null)
            m_newMenu.SetActive(true);

		GlobalData pGlobalData = GlobalData.GetGlobalData();
		pGlobalData.m_nGrade = -1;
        pGlobalData.m_nSequentialCorrect = 0;
        pGlobalData.m_nTotalGoldenFlies = 0;
		pGlobalData.m_nTotalCorrect = 0;
        Time.timeScale = 1;

        if (mainMenuAudio != null)
        {
            audioObject.clip = mainMenuAudio;
            audioObject.loop = true;
            audioObject.Play();
        }
        Application.LoadLevel(m_nNewScene);
    }

    public override IEnumerator PlayThrough(float length)
    {
        if (m_gData != null)
        {
            m_gData.m_bCanTransition = false;
        }

        // Time is unfrozen before waiting because WaitForSeconds uses scaled time. If this button
        // is pressed from a paused screen with a time scale of 0, the wait would otherwise never
        // end.
        Time.timeScale = 1;

        yield return new WaitForSeconds(m_acMouseClickAudio.length);

        if (m_pButtonManager != null)
        {
            m_pButtonManager.ButtonClicked();
        }
        else
        {
            ButtonFunctionality();

            // Only the direct path restores m_bCanTransition; with a ButtonManager, the action
            // runs later from the manager's Update.
            if (m_gData != null)
            {
                m_gData.m_bCanTransition = true;
            }
        }

        ResizeToNormal();
    }
}
