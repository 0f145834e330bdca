using UnityEngine;
using System.Collections;

/// <summary>
/// Base for all menu buttons: hover texture, scale, sounds, and sending clicks to a ButtonManager
/// or straight to ButtonFunctionality.
/// </summary>
public class BaseButton : MonoBehaviour {

    protected ButtonManager m_pButtonManager;
    protected GlobalData    m_gData;
    private int             m_nButtonNumber = -1;

    // Mouse Over audio
    public AudioClip m_acMouseEnterAudio;
    public bool      m_bLoopMouseEnterAudio;
    public AudioClip m_acMouseExitAudio;
    public AudioClip m_acMouseClickAudio;

    // Scale Change
    public bool    m_bScaleButton;
    public Vector3 m_v3SelectedSize = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 m_v3NormalSize = new Vector3(1.0f, 1.0f, 1.0f);

    // Texture Change
    public Texture m_Default;
    public Texture m_Hover;

    public bool selected;

	// Use this for initialization
	protected virtual void Start () 
    {
        // The normal size is the scene scale; the selected size is kept as the scene sets it.
        m_v3NormalSize = transform.localScale;
        m_gData = GlobalData.GetGlobalData();

        // sets texture if texture exists
        if (m_Default != null)
        {
            guiTexture.texture = m_Default;
        }
	}

    // Update is called once per frame
    protected virtual void Update()
    {
    }

    protected virtual void OnMouseEnter()
    {

        // sets texture if texture exists
        if (m_Hover && selected == false)
        {
            if (guiTexture.texture != m_Hover)
                guiTexture.texture = m_Hover;
        }

        if (m_pButtonManager != null)
        {
            m_pButtonManager.SelectButton(m_nButtonNumber);
        }
        else
        {
            ResizeToSelected();
        }

        if (m_acMouseEnterAudio != null)
        {
            audio.clip = m_acMouseEnterAudio;
            audio.Play();

            // Loop is set after Play, and cleared again on click or exit.
            if (m_bLoopMouseEnterAudio)
                audio.loop = true;
        }
    }

    protected virtual void OnMouseDown()
    {

       
        // The hover sound is stopped so the click sound is heard.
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

        // With a manager, the action waits for Update after the click sound; without one it runs
        // at once.
        if (m_pButtonManager != null) {
            m_pButtonManager.ButtonClicked ();
        } else {
            ButtonFunctionality ();
        }

        ResizeToNormal();
    }

    protected virtual void OnMouseExit()
    {
		// A selected button keeps its hover texture after the mouse leaves.
		if (selected == false) {
			if (m_Default && guiTexture.texture != m_Default)
				guiTexture.texture = m_Default;
		}

        if (m_pButtonManager != null)
        {
            m_pButtonManager.UnselectButton(m_nButtonNumber);
        }
        else
        {
            ResizeToNormal();
        }

        if (m_acMouseExitAudio != null)
        {

            // The exit sound replaces any hover sound that is still playing.
            if (audio.isPlaying)
            {
                audio.Stop();

                if (m_bLoopMouseEnterAudio)
                    audio.loop = false;
            }
            audio.clip = m_acMouseExitAudio;
            audio.Play();
        }
    }

    /*
      dox:15a
      precons: button is clicked everything below in context is dependent on what button is being clicked, so the dox documentation will have to be looked at for what each button does
      postcons: directs to new menu, options screen, closes game, or anything else depending on which button has been clicked
     */ 
    public virtual void ButtonFunctionality()
    {
    }

    public void SetButtonNumber(int nNumber)
    {
        m_nButtonNumber = nNumber;
    }

    public void SetButtonManager(ButtonManager pManager)
    {
        m_pButtonManager = pManager;
    }

    /// <summary>
    /// Does nothing unless m_bScaleButton is set.
    /// </summary>
    public void ResizeToNormal()
    {
        if (m_bScaleButton)
        {
            transform.localScale = m_v3NormalSize;
        }
        
    }

    
    public void ResizeToSelected()
    {
        if (m_bScaleButton)
        {
            transform.localScale = m_v3SelectedSize;
        }

    }

    /// <summary>
    /// Locks transitions for the clip length so other transition buttons ignore clicks;
    /// WaitForSeconds uses scaled time, so a paused game stalls it.
    /// </summary>
    public virtual IEnumerator PlayThrough(float length)
    {
        if (m_gData != null)
        {
            m_gData.m_bCanTransition = false;
        }

        yield return new WaitForSeconds(length);

        if (m_pButtonManager != null)
        {
            m_pButtonManager.ButtonClicked();
        }
        else
        {
            ButtonFunctionality();

            // The lock is lifted only when there is no manager.
            if (m_gData != null)
            {
                m_gData.m_bCanTransition = true;
            }
        }

        ResizeToNormal();
    }
}
