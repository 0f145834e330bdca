/*
 * Holds settings and statistics that outlive scene loads, and is reached through the static
 * GetGlobalData. The first instance to wake registers itself and is kept across loads, while any
 * later instance removes its own component. Other scripts read the grade, streak, totals and
 * shared equation generator from it.
 */
using UnityEngine;

public sealed class GlobalData : MonoBehaviour
{
    /// <summary>
    /// Stays null until the first instance's Awake runs, so GetGlobalData returns null before then.
    /// </summary>
    static GlobalData m_instance;
    public int m_nGrade;
    public int m_nMode;
    public bool m_bMute;
    public bool m_bPlayedTutorial;

    public MathEquations m_meEquationGenerator;

    public int m_nSequentialCorrect;

    public bool created = false;

    public float m_fResolutionAdjustedOffset;

    public int m_nTotalCorrect;
    public int m_nTotalGoldenFlies;

    public int m_nScore;

    public float m_fTitleMusicPosition;
    public float m_fTitleMusicOffset;

    public bool m_bCanTransition = true;
    public float m_fAllowInputTimer;

    public Vector3 m_vFirstGradeFlyScale;
    public Vector3 m_vSecondGradeFlyScale;

    public Vector3 m_vFirstGradeNumberScale;
    public Vector3 m_vSecondGradeNumberScale;

    public static GlobalData GetGlobalData()
    {
        return m_instance;
    }

    public bool GetPlayedTutorial()
    {
        return m_bPlayedTutorial;
    }

    public void SetPlayedTutorial(bool bPlayed)
    {
        m_bPlayedTutorial = bPlayed;
    }

    public Vector3 GetFirstGradeFlyScale()
    {
        return m_vFirstGradeFlyScale;
    }
    public Vector3 GetSecondGradeFlyScale()
    {
        return m_vSecondGradeFlyScale;
    }
    public Vector3 GetFirstGradeNumberScale()
    {
        return m_vFirstGradeNumberScale;
    }
    public Vector3 GetSecondGradeNumberScale()
    {
        return m_vSecondGradeNumberScale;
    }

    void Awake()
    {
        // On a duplicate only this component is destroyed; its GameObject stays.
        if (m_instance != null && this != m_instance)
        {
            Destroy(this);
            return;
        }
        else
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        m_instance = this;
        Load();

        DontDestroyOnLoad(this);
    }

    // Use this for initialization

    void Start()
    {
        created = true;
        // The offset follows the aspect ratio: 1920 by 1080 gives about 0.356.
        m_fResolutionAdjustedOffset = 0.2f * ((float)Screen.currentResolution.width / Screen.currentResolution.height);
    }

    void Update()
    {
        // Counts down with no floor, so it goes negative once it has expired.
        m_fAllowInputTimer -= Time.deltaTime;
    }

    public void Save(bool bClosing = false)
    {
    }

    void Load()
    {
    }
}
