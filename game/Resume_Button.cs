/*
 * Closes the pause popup and resumes play, reversing Pause_Button's steps. The equation numbers
 * reappear, the fade returns to alpha 0, m_menu comes back, input is held off briefly and time
 * runs again.
 */
using UnityEngine;

public class Resume_Button : BaseButton {

    public GameObject m_menu;

    protected override void Start()
    {
        base.Start();
		// Hides the popup (this button's parent) when the scene starts, so it only appears once
		// Pause_Button activates it.
		transform.parent.gameObject.SetActive(false);
    }

    protected override void Update()
    {
    }

    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();
    }

    /*
     dox:24a
     precons: button is clicked
     postcons: resume the game, close popup menu
     */
    protected override void OnMouseDown()
    {
        base.OnMouseDown();
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
    }

    public override void ButtonFunctionality()
    {
        GameObject[] pEquationNumbers = GameObject.FindGameObjectsWithTag("Equation Number");

        foreach (GameObject pEquationNumber in pEquationNumbers)
        {
            if (pEquationNumber.GetComponent<GUITexture>())
                pEquationNumber.GetComponent<GUITexture>().enabled = true;
        }

        GameObject pPauseFade = GameObject.FindGameObjectWithTag("PauseFade");
        if (pPauseFade)
        {
            pPauseFade.guiTexture.color = new Color(pPauseFade.guiTexture.color.r,
                                                    pPauseFade.guiTexture.color.g,
                                                    pPauseFade.guiTexture.color.b,
                                                    0);
        }

        if (m_menu != null)
		{
			m_menu.SetActive(true);
			// The popup is only hidden here when m_menu is assigned.
			this.transform.parent.gameObject.SetActive(false);
		}
        
        m_gData.m_fAllowInputTimer = 0.25f;
        // A time scale of 1 undoes the freeze to 0 that Pause_Button applied.
        Time.timeScale = 1;
    }
}
