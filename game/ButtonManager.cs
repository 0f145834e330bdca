using UnityEngine;

/// <summary>
/// Manages a set of menu buttons: tracks the one selected and runs its action after its click sound
/// ends.
/// </summary>
public class ButtonManager : MonoBehaviour {

	public BaseButton[] m_arrMenuButtons;

    public  OptionsReader   m_pOptionsReader;
    private bool            m_bButtonClicked;
    private int             m_nSelectedButton = -1;
    private bool            m_bAllowInput     = true;

	// Use this for initialization
	void Start () {

        // Each button is given this manager and its index, which it uses later to select itself.
        for (int i = 0; i < m_arrMenuButtons.Length; i++)
        {
			m_arrMenuButtons[i].SetButtonManager(this);
			m_arrMenuButtons[i].SetButtonNumber(i);
		}
    }
	
	// Update is called once per frame
	void Update () {
        // Waits until the clicked button's audio stops before running its action, so sounds are
        // not cut off.
        if (m_bButtonClicked && 
            m_bAllowInput && 
            !m_arrMenuButtons[m_nSelectedButton].audio.isPlaying)
        {
            m_arrMenuButtons[m_nSelectedButton].ButtonFunctionality();
            m_bButtonClicked = false;
        }
	}

    /*
     dox:18a
     precons: ButtonManager exists
     postcons: sets the current OptionsReader
     */
    public void SetOptionsReader(OptionsReader pReader)
    {
        m_pOptionsReader = pReader;
    }

    /*
     dox:18a
     precons: ButtonManager exists
     postcons: returns the current OptionsReader
     */
    public OptionsReader GetOptionsReader()
    {
        return m_pOptionsReader;
    }

    /*
     dox:16a
     precons: ButtonManager exists
     postcons: selects the button and increases it's size
     */
    public void SelectButton(int nButtonNumber)
    {
        // No change is made while a click is waiting, on the same index or on a bad one; -1
        // unselects everything.
        if (!m_bButtonClicked && nButtonNumber != m_nSelectedButton &&
            nButtonNumber >= 0 && nButtonNumber < m_arrMenuButtons.Length)
        {
            // UnselectButton ignores -1, so the first selection is safe.
            UnselectButton(m_nSelectedButton);
            m_nSelectedButton = nButtonNumber;
            m_arrMenuButtons[m_nSelectedButton].ResizeToSelected();
        }
    }

    /*
     dox:16a
     precons: ButtonManager exists
     postcons: de-selects the button and decreases it's size
     */
    public void UnselectButton(int nButtonNumber)
    {
        if (!m_bButtonClicked && nButtonNumber >= 0 &&
            nButtonNumber < m_arrMenuButtons.Length)
        {
            m_arrMenuButtons[nButtonNumber].ResizeToNormal();

            if (nButtonNumber == m_nSelectedButton)
                m_nSelectedButton = -1;
        }
    }

    /*
     dox:17a
     precons: ButtonManager exists
     postcons: marks the button as clicked to perform the functionality at the next Update
     */
    public void ButtonClicked()
    {
        // Clicks while input is off are dropped, not queued.
        if(m_bAllowInput)
            m_bButtonClicked = true;
    }

    /*
     dox:14a
     precons: ButtonManager exists
     postcons: sets the ButtonManager to be able to take input
     */
    public void AllowInput(bool bAllowInput, bool bNotVisible = false)
    {
        // bNotVisible also shows or hides the manager and every button along with input.
        m_bAllowInput = bAllowInput;

        if (m_bAllowInput && bNotVisible)
        {
            guiTexture.enabled = true;

            for (int i = 0; i < m_arrMenuButtons.Length; i++)
                m_arrMenuButtons[i].guiTexture.enabled = true;
        }

        else if (bNotVisible)
        {
            guiTexture.enabled = false;

            for (int i = 0; i < m_arrMenuButtons.Length; i++)
                m_arrMenuButtons[i].guiTexture.enabled = false;
        }
    }
}
