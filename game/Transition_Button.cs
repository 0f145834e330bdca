/*
 * Switches between menus or scenes. A click is gated by m_bCanTransition and delayed by
 * BaseButton.PlayThrough when a click sound is set. It then hides m_menu and shows m_newMenu, or
 * loads the scene named m_nNewScene if no new menu is given.
 */
using UnityEngine;

public class Transition_Button : BaseButton {

    public GameObject m_menu;
    public GameObject m_newMenu;

    public string m_nNewScene = string.Empty;

    protected override void Start()
    {
        base.Start();

        // The target menu starts hidden, so it only shows once this button is used.
        if (m_newMenu != null)
			m_newMenu.SetActive(false);

    }

    protected override void Update()
    {
    }

    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();
    }

    /*
     dox:15a
     precons: button is clicked
     postcons: directs to next menu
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
            StartCoroutine(PlayThrough(m_acMouseClickAudio.length));

        else
        {

            if (m_pButtonManager != null) {
                m_pButtonManager.ButtonClicked();
            }
            else {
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

        // A scene loads only when no m_newMenu is set and the name is not empty; setting both just
        // swaps the menus.
        if (m_newMenu != null)
			m_newMenu.SetActive(true);
        else if (m_nNewScene != string.Empty)
            Application.LoadLevel(m_nNewScene);
    }
}
