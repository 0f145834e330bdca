using UnityEngine;

public class Splash_Handler : MonoBehaviour 
{
	public AudioClip m_mtSplash;
	/// <summary>
	/// The timer starts at 0, so the menu loads on the first frame.
	/// </summary>
	float m_fSwitchTimer = 0.0f;

	// Use this for initialization
	void Start () 
	{
		if (m_mtSplash != null) {
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_fSwitchTimer -= Time.deltaTime;
        if (m_fSwitchTimer <= 0.0f)
        {
			Application.LoadLevel("Main Menu");  
        }
	}
}
