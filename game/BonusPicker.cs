/*
 * Shows this object's GUI texture for 1.5 seconds after each Enable call, hiding it at start and
 * when the countdown reaches zero.
 */
using UnityEngine;
public class BonusPicker : MonoBehaviour {
	public Texture m_tGood;
	public Texture m_tGreat;
	public Texture m_tAwesome;
	
	public AudioClip m_acGood;
	public AudioClip m_acGreat;
	public AudioClip m_acAwesome;
	public GameManager m_gameManager;
	
	private float m_fShowTimer;
	
    void Start ()
    {
		guiTexture.enabled=false;
    }
	
    void Update ()
    {
		m_fShowTimer-=Time.deltaTime;
		if (m_fShowTimer<0&&guiTexture.enabled)guiTexture.enabled=false;
    }
	
	public void Enable()
	{
		guiTexture.enabled=true;
		// Calling Enable again while shown restarts the full 1.5 seconds.
		m_fShowTimer=1.5f;
	}
}
