/*
 * Toggles global audio mute, with the mute state kept in GlobalData's m_bMute. Start picks the on
 * or off icon from that state, and each use of the button flips it, sets AudioListener.volume to 0
 * or 1 and swaps the icon to match.
 */
using UnityEngine;

public class Mute_Button : BaseButton {

    public Texture m_txOn;
    public Texture m_txOff;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // Without GlobalData the icon stays as BaseButton.Start left it, which is m_Default if one
        // is assigned.
        if (m_gData)
        {
            if (!m_gData.m_bMute)
            {
                if (m_txOn)
                {
                    guiTexture.texture = m_txOn;
                }
            }
            else if (m_txOff)
            {
                guiTexture.texture = m_txOff;
            }
        }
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
        base.OnMouseDown();
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
    }

    public override void ButtonFunctionality()
    {
        if (m_gData && !m_gData.m_bMute)
        {
            m_gData.m_bMute = true;

            // AudioListener.volume is global, so this silences every audio source, including this
            // button's own click sound.
            AudioListener.volume = 0;

            if (m_txOff != null)
            {
                guiTexture.texture = m_txOff;
            }
        }
        else
        {
            // The else branch also runs when m_gData is null; then only the volume and icon change.
            if (m_gData)
                m_gData.m_bMute = false;

            AudioListener.volume = 1;

            if (m_txOn != null)
            {
                guiTexture.texture = m_txOn;
            }
        }
    }
}
