using UnityEngine;

public class SpiderWeb : MonoBehaviour 
{
	float m_fFadeTimer = 0.0f;

	// Use this for initialization
	void Start()
	{
		// Each web clears itself after 60 seconds unless clicked first.
		m_fFadeTimer = 60.0f;
	}
	
	// Update is called once per frame
	void Update() 
	{
		m_fFadeTimer -= Time.deltaTime;
		if(m_fFadeTimer < 0.0f)
		{
			Destroy(gameObject);
		}
	}
	
	void OnMouseOver()
	{
		GetInput();
	}
	
	void GetInput()
	{
		// Only a click starting this frame while over the web removes it.
		bool bClick = Input.GetMouseButtonDown(0);
		if(bClick)
		{
			Destroy(gameObject);
		}
	}
}
