using UnityEngine;

public class HowToPlayManager : MonoBehaviour
{


    public Texture[] m_tSlides;

    public int m_nCurrentSlide = 0;

    public GameObject m_gBGImage;

    // Use this for initialization
    void Start()
    {
        m_nCurrentSlide = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The bounds check keeps an index already stepped past either end from reading outside the
        // array during the frame before the scene load takes effect.
        if (m_gBGImage != null && m_nCurrentSlide >= 0 && m_nCurrentSlide < m_tSlides.Length
            && m_gBGImage.guiTexture.texture != m_tSlides[m_nCurrentSlide])
            m_gBGImage.guiTexture.texture = m_tSlides[m_nCurrentSlide];


    }
}
