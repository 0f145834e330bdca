/*
 * A spider insect that walks toward random points in a bounded area, picking a new one on arrival,
 * and drops shrinking-to-growing webs of random size on a timer while alive.
 */
using UnityEngine;

public class Spider : Insect 
{
	public SpiderWeb m_webPrefab;
	public float m_fWebTimer;
	public AudioClip m_acSpawnWeb;
    
    public float m_fMinYDest = -3.0f;
    public float m_fMaxYDest = 3.0f;
    public float m_fMinXDistance = -8.5f;
    public float m_fMaxXDistance = 8.5f;

	Vector3 m_v3Destination = new Vector3(0,0,0);

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		SelectDestination();
		m_fWebTimer = Random.Range(2.5f, 3.0f);                      
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
		SpawnWeb();
	}

    protected override void Move()
    {
		// Points from the destination to the spider, which is why the speed below is negated to
		// move toward it.
		Vector3 v3Dir = transform.position - m_v3Destination;
		v3Dir = new Vector3(v3Dir.x, v3Dir.y, 0);
		v3Dir.Normalize();

		float fSpeed = -m_fInitialSpeed * Time.deltaTime;

		if(v3Dir.x > 0.0f)
        {
            transform.localScale = new Vector3(-m_v3IntialScale.x, m_v3IntialScale.y, m_v3IntialScale.z);
        }
        else
        {
            transform.localScale = m_v3IntialScale;
        }
			                                 
    	transform.Translate(new Vector3(v3Dir.x * fSpeed, v3Dir.y * fSpeed,0));

		// Distance includes z; the destination's z of -1 matches the z Spawner gives spiders.
		if(Vector3.Distance(transform.position, m_v3Destination) < 0.1f)
		{
			SelectDestination();
        }
    }

	void SelectDestination()
	{
		float x =  Random.Range(m_fMinXDistance, m_fMaxXDistance);
		float y =  Random.Range(m_fMinYDest, m_fMaxYDest);
		
		m_v3Destination = new Vector3(x, y, -1.0f);
	}

	void SpawnWeb()
	{
		m_fWebTimer -= Time.deltaTime;
		if(m_fWebTimer < 0.0f && m_eState != InsectState.eDead && m_eState != InsectState.eReusable)
		{
			SpiderWeb web = (SpiderWeb)Instantiate(m_webPrefab);
			float size = Random.Range(0.5f, 1.5f);
			// The first web comes after 2.5–3 seconds; later ones every 1.0–2.0 seconds, longer
			// after a bigger web.
			m_fWebTimer = 0.5f + size;

			web.transform.localScale = new Vector3(size, size, 1.0f);
			web.GetComponent<BoxCollider2D>().size = new Vector2(size * 2.5f, size * 2.5f);
			web.transform.position = new Vector3(transform.position.x, transform.position.y, -3.0f);
		
			if(m_acSpawnWeb != null)
				m_gameManager.audio.PlayOneShot(m_acSpawnWeb); 
		}
	}
}
