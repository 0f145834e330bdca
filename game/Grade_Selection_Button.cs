using UnityEngine;

public class Grade_Selection_Button : BaseButton {

    public bool m_Accept;

    public int m_nGrade = -1;
    public int m_nNewScene = -1;

    protected override void Start()
    {
        base.Start();
        // This only changes a copy of the mouse position and does not move the real cursor.
        Input.mousePosition.Set(0, 0, 0);
    }

    /// <summary>
    /// Hover does nothing so the selected grade's texture is not replaced by hovering.
    /// </summary>
    protected override void OnMouseEnter()
    {
        // No longer any effect when mouse enters the button
    }

    protected override void OnMouseDown()
    {
		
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

            // The click skips m_bCanTransition and PlayThrough, so the grade is set at once.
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

    protected override void OnMouseExit()
    {
        // No longer any effect when mouse exits the button
    }

    /*
     dox:15a
     precons: button is clicked
     postcons: sets game state to correct grade
     */
    public override void ButtonFunctionality()
    {
        // A Play_Button must be in the scene; the grade is stored there.
        FindObjectOfType<Play_Button>().SetGrade(m_nGrade);
        selected = true;
        // The hover texture marks the chosen grade; selected keeps OnMouseExit from resetting it.
        guiTexture.texture = m_Hover;
    }
}
