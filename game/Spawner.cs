/*
 * Spawns insects from this spawner's position on a timer. Externally driven spawners are given a
 * game manager and spawn only when SpawnInsect is called, substituting basic flies for hornets or
 * spiders in lower grades and giving flies a number. Independent spawners call
 * SpawnInsectIndependent from Update, spawn only basic flies and randomize their next wait.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public enum InsectType { eBFly, eHornet, eSpider, eGFly };

	public bool m_bRightSpawner;
	public float m_fTimeBetweenSpawns = 1.0f;
	public GlobalData m_GlobalData;

	public BasicFly[] m_flyPrefab;
	public Hornet m_hornetPrefab;
	public Spider m_spiderPrefab;
	public GoldenFly m_goldenFlyPrefab;

    public bool m_bIndependent;
    public float m_fOffsetStart = 0.0f;

    public AudioClip m_acHornetSpawn;

	GameManager m_gameManager;
	float m_fSpawnTimer = 0.0f;

	public void SetGameManager(ref GameManager manager)
	{
		// Independent spawners keep a null manager and pass it to Spawn.
		if(m_bIndependent == false)
		{
			m_gameManager = manager;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
        // Primes the timer so the first spawn comes m_fOffsetStart seconds in: with 1.0 between
        // spawns and offset 0.25 it starts at 0.75.
        m_fSpawnTimer = m_fTimeBetweenSpawns - m_fOffsetStart;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_fSpawnTimer += Time.deltaTime;

        if (m_bIndependent == true)
        {
            SpawnInsectIndependent(InsectType.eBFly);
        }
	}

	/// <summary>
	/// Returns false without spawning until the timer reaches the interval.
	/// </summary>
	public bool SpawnInsect(InsectType eType, int nResult = 0)
	{
		if(m_fSpawnTimer >= m_fTimeBetweenSpawns)
		{
			m_fSpawnTimer = 0.0f;

			Insect insect = null;

            switch (eType)
            {
                case InsectType.eBFly:
                {
                    // The int overload of Random.Range excludes the upper bound, so every fly
                    // prefab can be picked.
                    int random = Random.Range(0, m_flyPrefab.Length);
                    if(GlobalData.GetGlobalData().m_nGrade == 1)
                    {
                        // These writes change the prefab itself, so the values carry over to later
                        // instantiations of it, including branches that set none.
                        m_flyPrefab[random].m_v3IntialScale = m_GlobalData.GetFirstGradeFlyScale();
					    m_flyPrefab[random].m_fInitialSpeed = 1.0f;
                    }
					if(GlobalData.GetGlobalData().m_nGrade == 2)
					{
						m_flyPrefab[random].m_v3IntialScale = m_GlobalData.GetSecondGradeFlyScale();
						m_flyPrefab[random].m_fInitialSpeed = 1.5f;
					}

                    insect = (BasicFly)Instantiate(m_flyPrefab[random]);
                    break;
                }
                case InsectType.eHornet:
                {
                    // Grades 1 and 3 spawn a basic fly instead of a hornet; eType is rewritten so
                    // the fly still gets nResult below.
                    if(GlobalData.GetGlobalData().m_nGrade == 1)
					{
						int random = Random.Range(0, m_flyPrefab.Length);

						m_flyPrefab[random].m_v3IntialScale = m_GlobalData.GetFirstGradeFlyScale();
						m_flyPrefab[random].m_fInitialSpeed = 1.0f;

						insect = (BasicFly)Instantiate(m_flyPrefab[random]);
						eType = InsectType.eBFly;
					}
 					else if(GlobalData.GetGlobalData().m_nGrade == 3)         
					{                                                         
						int random = Random.Range(0, m_flyPrefab.Length); 
						                                                      
						insect = (BasicFly)Instantiate(m_flyPrefab[random]);  
						eType = InsectType.eBFly;                             
					}
					else
					{
						insect = (Hornet)Instantiate(m_hornetPrefab);
					}
                    break;
                }
                case InsectType.eSpider:
                {
                    // Grades 1 and 2 spawn a basic fly instead of a spider.
                    if(GlobalData.GetGlobalData().m_nGrade == 1)
					{
						int random = Random.Range(0, m_flyPrefab.Length);

						m_flyPrefab[random].m_v3IntialScale = m_GlobalData.GetFirstGradeFlyScale();
						m_flyPrefab[random].m_fInitialSpeed = 1.0f;

						insect = (BasicFly)Instantiate(m_flyPrefab[random]);
						eType = InsectType.eBFly;
					}
					else if(GlobalData.GetGlobalData().m_nGrade == 2)
					{
						int random = Random.Range(0, m_flyPrefab.Length);

						m_flyPrefab[random].m_v3IntialScale = m_GlobalData.GetSecondGradeFlyScale();
						m_flyPrefab[random].m_fInitialSpeed = 1.5f;

						insect = (BasicFly)Instantiate(m_flyPrefab[random]);
						eType = InsectType.eBFly;
					}
                    else
					{
					    insect = (Spider)Instantiate(m_spiderPrefab);
					}
                    break;
                }
                case InsectType.eGFly:
                {
                    insect = (GoldenFly)Instantiate(m_goldenFlyPrefab);
					// A golden fly halves the next wait: with 1.0 between spawns, the next can
					// come after 0.5 seconds.
					m_fSpawnTimer = m_fTimeBetweenSpawns / 2.0f;
                    break;
                }
                default:
                {
                    insect = (BasicFly)Instantiate(m_flyPrefab[0]);
                    break;
                }
            }

            insect.Spawn(m_bRightSpawner, m_gameManager, eType);
			insect.transform.position = transform.position;
			if(eType == InsectType.eBFly)
				insect.AssignNumber(nResult, m_bRightSpawner);
			if(eType == InsectType.eHornet)
			{
				insect.transform.position = new Vector3(transform.position.x,transform.position.y,-2);

                // Plays through the game manager, which an independent spawner does not have;
                // those spawners never reach here.
                if(m_acHornetSpawn != null)
                    m_gameManager.m_aiManager.audio.PlayOneShot(m_acHornetSpawn);
			}
			if(eType == InsectType.eSpider)
			{
				insect.transform.position = new Vector3(transform.position.x,transform.position.y,-1);
			}
	        return true;
		}
		return false;
	}

    public bool SpawnInsectIndependent(InsectType eType)
    {
        if(m_fSpawnTimer >= m_fTimeBetweenSpawns)
        {
            // The next wait falls between a quarter and the full interval: with 2.0, between 0.5
            // and 2.0 seconds.
            m_fSpawnTimer = Random.Range(0.0f, m_fTimeBetweenSpawns * 0.75f);

            Insect insect = null;

			int random = Random.Range(0, m_flyPrefab.Length);
            insect = (BasicFly)Instantiate(m_flyPrefab[random]);

            insect.Spawn(m_bRightSpawner, m_gameManager, eType);
            insect.transform.position = transform.position;
            return true;
        }
        return false;
    }
}
