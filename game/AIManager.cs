/*
 * Decides which insects appear and which numbers they carry, and runs the golden-fly bonus round.
 * GameManager calls Initialize once and SpawnWave every frame. Insect scripts report back through
 * InsectDeath and GoldenFlyDeath, which keep the live counts that cap each wave. A countdown and
 * an on-screen count of right answers force the correct answer onto a new insect when it has been
 * missing too long. GoldenMode clears the field and switches SpawnWave to golden flies only, until
 * the queued number has spawned and died; GoldenFlyDeath then restores the equation and asks
 * GameManager for a new one.
 */
using UnityEngine;

public class AIManager : MonoBehaviour
{
    // Difficulty Settings - odds of a fly gran spawning out of 100
    public float m_fChanceOfGoldenFly = 10.0f;
    public float m_fChanceOfHornet = 20.0f;
    public float m_fChanceOfSpider = 20.0f;

    // The maximum number of insects allow to be on screen at once
    public int m_nMaxNumInsects = 5;

    public float m_fLeftSpawn;
    public float m_fRightSpawn;

    public Spawner[] m_spawners;
    public GameManager m_gameManager;

    /// <summary>
    /// GameManager sets this to zero whenever an equation is generated or scored; while it is zero,
    /// the next spawned insect is given the right answer.
    /// </summary>
    public int m_nNumRightAnswersOnScreen;
    public int m_nSpawnedGoldenFlies;

    /// <summary>
    /// GoldenMode sets this to 25, and it drops only when a spawner reports success.
    /// </summary>
    public int m_nGoldenFliesToSpawn;

    public bool m_bGoldenMode;

    /// <summary>
    /// Counts live regular insects: it rises on each successful spawn, falls in InsectDeath, and is
    /// zeroed when golden mode ends.
    /// </summary>
    private int m_nSpawnedInsects;
    private GlobalData m_gData;
    private MathEquations m_meEquationGenerator;

    /// <summary>
    /// Holds the seconds left until the right answer is forced; Start and every spawn of the right
    /// answer set it to 7.5.
    /// </summary>
    private float m_fAnswerTimer;
    // Use this for initialization
    void Start()
    {
        m_fAnswerTimer = 7.5f;
    }

    // Update is called once per frame
    void Update()
    {
        m_fAnswerTimer -= Time.deltaTime;
    }

    /// <summary>
    /// Must run after m_gameManager and m_spawners are assigned and after GlobalData holds the
    /// equation generator, since each spawner receives the manager by reference and the first wave
    /// reads the generator.
    /// </summary>
    public void Initialize(int nAnswer, GlobalData gData)
    {
        m_gData = gData;
        m_meEquationGenerator = m_gData.m_meEquationGenerator;

        for (int i = 0; i < m_spawners.Length; ++i)
        {
            m_spawners[i].SetGameManager(ref m_gameManager);
        }

        SpawnWave(nAnswer);
    }

    /// <summary>
    /// Insects destroyed here skip InsectDeath, so m_nSpawnedInsects keeps its old value until
    /// GoldenFlyDeath sets it to zero.
    /// </summary>
    public void GoldenMode()
    {
        Insect[] insects = FindObjectsOfType<Insect>();

        for (int i = 0; i < insects.Length; ++i)
        {
                Destroy(insects[i].gameObject);
        }

        GameObject[] gameNums = GameObject.FindGameObjectsWithTag("FlyNumber");

        for( int i = 0; i < gameNums.Length; ++i )
        {
            Destroy(gameNums[i]);
        }

        // Equation digits are hidden rather than destroyed so that GoldenFlyDeath can show them
        // again.
        GameObject[] equationNums = GameObject.FindGameObjectsWithTag("Equation Number");

        for( int i = 0; i < equationNums.Length; ++i)
        {
            equationNums[i].GetComponent<GUITexture>().enabled = false;
        }

        SpiderWeb[] webs = FindObjectsOfType<SpiderWeb>();
        for (int i = 0; i < webs.Length; ++i)
        {
            Destroy(webs[i].gameObject);
        }

        m_nGoldenFliesToSpawn = 25;
        m_bGoldenMode = true;
    }

    public void SpawnWave(int nAnswer)
    {
        // Example: with a cap of 5 and 3 live insects, up to 2 spawns are tried this call; a
        // result of zero or less spawns nothing.
        int nInsectsToSpawn = m_nMaxNumInsects - m_nSpawnedInsects;
        

        // In golden mode at most one golden fly is tried per call.
        if (m_bGoldenMode && m_spawners != null)
        {
            if (m_nGoldenFliesToSpawn > 0)
            {
                if( m_spawners[Random.Range(0, m_spawners.Length)].SpawnInsect(Spawner.InsectType.eGFly) == true)
                    m_nGoldenFliesToSpawn--;
            }

        }
        else if (m_spawners != null && nInsectsToSpawn > 0)
        {

            int number = 0;
            int numberIndex = 0;

            for (int i = 0; i < nInsectsToSpawn; ++i)
            {
                // Picks a random index into the generator's answer list with an exclusive upper
                // bound of grade*3+5, so grade 2 picks from 0 to 10.
                numberIndex = Random.Range(0, m_gData.m_nGrade * 3 + 5);

                // The right answer is forced when none is on screen or the timer has run out. Once
                // it spawns, the count rises and the timer resets, so later insects in the same
                // loop go back to random indices.
                if (m_nNumRightAnswersOnScreen == 0 || m_fAnswerTimer <= 0)
                    numberIndex = m_meEquationGenerator.RightAnswerIndex;

                number = m_meEquationGenerator.GetWrongAnswers()[numberIndex];

                // A failed spawn leaves both counts unchanged, so that slot is tried again on the
                // next call.
                if (m_spawners[Random.Range(0, m_spawners.Length)].SpawnInsect(SelectInsectType(), number))
                {
                    m_nSpawnedInsects++;

                    // A random pick that happens to land on the right index counts as well and
                    // also resets the timer.
                    if (numberIndex == m_meEquationGenerator.RightAnswerIndex)
                    {
                        m_nNumRightAnswersOnScreen++;
                        m_fAnswerTimer = 7.5f;
                    }
                }
            }

        }
    }

    public void InsectDeath()
    {
        --m_nSpawnedInsects;
    }

    public void GoldenFlyDeath()
    {
        --m_nSpawnedGoldenFlies;

        // Golden mode ends only when none remain queued and the last spawned golden fly has died.
        if (m_nGoldenFliesToSpawn == 0 && m_nSpawnedGoldenFlies == 0)
        {
            m_bGoldenMode = false;

            GameObject[] equationNums = GameObject.FindGameObjectsWithTag("Equation Number");

            for (int i = 0; i < equationNums.Length; ++i)
            {
                equationNums[i].GetComponent<GUITexture>().enabled = true;
            }

            // Clears any count left over from insects destroyed by GoldenMode, so the next wave
            // fills to the full cap.
            m_nSpawnedInsects = 0;
            m_gameManager.ResetGoldenFlyUI();
            m_gameManager.GenerateEquation();

            if (m_gameManager.m_acGameMusic != null)
            {
                GameObject.FindGameObjectWithTag("Audio").audio.Play();
            }
        }
    }

    /// <summary>
    /// With the default weights 10, 20 and 20 at grade 3, rolls in (10, 25] give a spider, rolls in
    /// (25, 35] give a hornet, and all others give a basic fly; grade 5 widens these bands to (10,
    /// 30] and (30, 50].
    /// </summary>
    private Spawner.InsectType SelectInsectType()
    {
        float range = Random.Range(0.0f, 100.0f);

        switch (m_gData.m_nGrade)
        {
            // Grade 1 has no hornet band; with the default weights only rolls in (10, 15] give a
            // spider.
            case 1:
                if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider * 0.25f))
                    return Spawner.InsectType.eSpider;
                return Spawner.InsectType.eBFly;
            case 2:
                if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider * 0.5f))
                    return Spawner.InsectType.eSpider;
                else if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider * 0.5f  + m_fChanceOfHornet * 0.25f))
                    return Spawner.InsectType.eHornet;
                return Spawner.InsectType.eBFly;
            case 3:
                if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider * 0.75f))
                    return Spawner.InsectType.eSpider;
                else if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider * 0.75f + m_fChanceOfHornet * 0.5f))
                    return Spawner.InsectType.eHornet;
                return Spawner.InsectType.eBFly;
            case 4:
                if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider))
                    return Spawner.InsectType.eSpider;
                else if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider + m_fChanceOfHornet * 0.75f))
                    return Spawner.InsectType.eHornet;
                return Spawner.InsectType.eBFly;
            case 5:
                if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider))
                    return Spawner.InsectType.eSpider;
                else if (range > m_fChanceOfGoldenFly && range <= (m_fChanceOfGoldenFly + m_fChanceOfSpider + m_fChanceOfHornet))
                    return Spawner.InsectType.eHornet;
                return Spawner.InsectType.eBFly;
            // Grades outside 1 to 5 always get a basic fly.
            default:
                return Spawner.InsectType.eBFly;
        }
    }
}
