/*
 * Opens the pause popup. The click runs through BaseButton, and ButtonFunctionality shows the
 * pause menu, dims the screen, hides the equation numbers, freezes time and hides the group
 * holding this button. Resume_Button reverses these steps.
 */
using UnityEngine;

public class Pause_Button : BaseButton {

    public GameObject m_pauseMenu;
    public GameObject m_menu;

    protected override void Start()
    {
        base.Start();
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
     postcons: pause the game, set popup menu active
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
        if (m_pauseMenu != null)
        {
			m_pauseMenu.SetActive(true);
        }
        // GameObject.Find only returns active objects, so this lookup runs after the pause menu is
        // activated. It resets the Resume button to its default texture.
        GameObject.Find("Resume").guiTexture.texture = GameObject.Find("Resume").GetComponent<Resume_Button>().m_Default;
        GameObject pPauseFade = GameObject.FindGameObjectWithTag("PauseFade");
        if (pPauseFade)
        {
            pPauseFade.guiTexture.color = new Color(pPauseFade.guiTexture.color.r,
                                                    pPauseFade.guiTexture.color.g,
                                                    pPauseFade.guiTexture.color.b,
                                                    0.5f);
        }

        GameObject [] pEquationNumbers = GameObject.FindGameObjectsWithTag("Equation Number");

        foreach (GameObject pEquationNumber in pEquationNumbers)
        {
            if (pEquationNumber.GetComponent<GUITexture>())
                pEquationNumber.GetComponent<GUITexture>().enabled = false;
        }

        m_gData.m_fAllowInputTimer = 0.5f;
        // A time scale of 0 stops scaled-time updates and WaitForSeconds coroutines until a
        // resume, restart or return sets it back to 1.
        Time.timeScale = 0;

		this.transform.parent.gameObject.SetActive(false);

    }
}
