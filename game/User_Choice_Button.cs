using UnityEngine;

public class User_Choice_Button : BaseButton {

    public GameObject m_menu;
    public GameObject m_otherMenu;

    public int m_nOptionNumber = -1;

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
     dox:19b
     precons: button is clicked
     postcons: directs to main menu
     */
    protected override void OnMouseDown()
    {
        base.OnMouseDown();
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
    }

    /// <summary>
    /// Shows the other menu first, then hides this one; either may be unset.
    /// </summary>
    public override void ButtonFunctionality()
    {
        // if the user chooses game mode
        if (m_otherMenu != null)
			m_otherMenu.SetActive(true);

        // if user chooses option mode
        if (m_menu != null)
			m_menu.SetActive(false);

    }
}
