/*
 * Start button that loads m_nNewScene only after a grade has been chosen through SetGrade.
 * SetGrade also stores the grade in GlobalData and resets every grade-selection button.
 */
using UnityEngine;

public class Play_Button : BaseButton
{
    public int m_nGrade = -1;
    public string m_nNewScene = string.Empty;

    // Use this for initialization
    protected override void Start()
    {
        // Resetting to -1 keeps ButtonFunctionality from loading a scene until SetGrade runs.
        m_nGrade = -1;

        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
    }

    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();

    }

    protected override void OnMouseDown()
    {
        // Clicks are ignored while GlobalData forbids transitions.
        if ( m_gData != null && !m_gData.m_bCanTransition)
            return;

        if (audio.isPlaying)
        {
            audio.Stop();

            if (m_bLoopMouseEnterAudio)
            {
                audio.loop = false;
            }
        }

        if (m_acMouseClickAudio != null)
        {
            audio.clip = m_acMouseClickAudio;
            audio.Play();
        }

        // With a click clip, the action is handed to PlayThrough with the clip's length; without
        // one, it runs at once through the button manager or ButtonFunctionality.
        if (m_acMouseClickAudio != null)
        {
            StartCoroutine(PlayThrough(m_acMouseClickAudio.length));
        }
        else
        {
            if (m_pButtonManager != null)
                m_pButtonManager.ButtonClicked();
            else
                ButtonFunctionality();

            ResizeToNormal();
        }
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
    }

    public override void ButtonFunctionality()
    {
        if (m_nGrade != -1)
        {
            Application.LoadLevel(m_nNewScene);
        }
    }

    public void SetGrade(int grade)
    {
        m_nGrade = grade;

        if(m_gData)
            m_gData.m_nGrade = m_nGrade;

        // Every grade button is deselected and set back to its default texture.
        foreach (Grade_Selection_Button grade_button in FindObjectsOfType<Grade_Selection_Button>())
        {
            grade_button.selected = false;
            grade_button.guiTexture.texture = grade_button.m_Default;
        }

    }

}
