/*
 * Steps the tutorial slide index in HowToPlayManager forward or back, and loads m_nNewScene once
 * the index passes either end of the slide array.
 */
using UnityEngine;

public class HowToPlayButton : Transition_Button
{

    public bool m_bIsNextButton = false;
    public HowToPlayManager m_mManager;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

    }

    // Update is called once per frame
    protected override void Update()
    {
    }


    public override void ButtonFunctionality()
    {
        if (m_mManager != null)
        {
            if (m_bIsNextButton)
                m_mManager.m_nCurrentSlide++;
            else
                m_mManager.m_nCurrentSlide--;
            
            // With 4 slides, stepping to index 4 or to -1 loads the scene.
            if (m_mManager.m_nCurrentSlide > m_mManager.m_tSlides.Length - 1
                || m_mManager.m_nCurrentSlide < 0)
                Application.LoadLevel(m_nNewScene);



        }
    }

}
