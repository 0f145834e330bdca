/*
 * Loops the title music and keeps its playback position in GlobalData, so a new instance resumes
 * where the last stopped.
 */
using UnityEngine;

public class TitleMusicPlayer : MonoBehaviour 
{
    public AudioClip m_acMusic;
    GlobalData m_gData;

	// Use this for initialization
	void Start() 
	{
        m_gData = GlobalData.GetGlobalData();
		if(m_acMusic != null)
		{
			audio.clip = m_acMusic;
			audio.loop = true;
            audio.time = m_gData.m_fTitleMusicPosition;
			audio.Play();
        }
	}
	
	// Update is called once per frame
	void Update() 
	{
        m_gData.m_fTitleMusicPosition += Time.deltaTime;

        if (m_acMusic != null)
        {
            // Wraps back to the start m_fTitleMusicOffset seconds before the clip ends.
            if(m_gData.m_fTitleMusicPosition > m_acMusic.length - m_gData.m_fTitleMusicOffset)
            {
                m_gData.m_fTitleMusicPosition = 0.0f;
                audio.time = 0.0f;
            }
        }
	}
}
