using UnityEngine;

public class CreditsScroller : MonoBehaviour {

    /// <summary>
    /// Starts below the visible area so the credits scroll in from the bottom.
    /// </summary>
    public Vector3 m_vCreditsStart = new Vector3(0.825f, -1.0f, 0.0f);
    public float m_fCreditsEndY = 2.0f;

	// Use this for initialization
	void Start () {
	
        transform.position = m_vCreditsStart;

	}
	
	// Update is called once per frame
	void Update () {
        // Rises 0.1 units per second; from -1.0 to the end height of 2.0 takes about 30 seconds
        // before wrapping back to the start.
        transform.Translate(0.0f, Time.deltaTime * 0.1f, 0.0f);

        if (transform.position.y > m_fCreditsEndY)
        {
            transform.position = m_vCreditsStart;
        }
	
	}
}
