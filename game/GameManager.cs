/*
 * Runs a round: it gets a problem from the shared equation generator, shows it, tracks lives,
 * score and streak bonuses, and drives AIManager. Start creates the generator in GlobalData and
 * generates the first equation, and only then initializes AIManager, which reads that generator.
 * Update asks AIManager for a wave every frame and fades a damage tint. Insect scripts call back
 * into GenerateEquation, AddScore, LoseLife and GotGoldenFly. AddScore lights the three golden-fly
 * icons at streaks of 5, 10 and 15, and the third one starts golden mode.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private const int m_nMaxGrade = 5;

    public string m_sEquals = " = ";

    public NumberToImage m_numToImage;

    public int m_nLives = 5;

    public GameObject[] m_aLives;
    public GameObject[] m_aGoldenFlies;

    public Texture m_txEmptyHeart;
    public Texture m_txGoldenOutline;
    public Texture m_txGoldenFly;

    public AIManager m_aiManager;
    public NumberToImage m_score;

    public int m_nFirstNumber;
    public string m_sOperator;
    public int m_nSecondNumber;
    public int m_nCorrectAnswer;

    public bool m_bAnsweredCorrect = false;
    public int m_nScoreMultiplier = 0;

    public Vector3 m_vCorrectPosition;

    public Texture m_atxEquals;

    public GUITexture m_txBackground;

    public AudioClip m_acIncorrectAnswer;
    public AudioClip m_acCorrectAnswer;
    public AudioClip m_acGameMusic;
    public AudioClip m_acGoldenMode;
    public AudioSource audioObject;

    private GlobalData m_gData;
    
    private int m_nAnswer;
    private int m_nScore;

    private MathEquations m_meEquationGenerator;

    private float m_fDamageTimer;


    // Use this for initialization
    void Start()
    {
        audioObject = GameObject.FindGameObjectWithTag("Audio").audio;

        // Reseeds Unity's random generator with a value drawn from its current state.
        Random.seed = Random.Range(int.MinValue, int.MaxValue);

        m_gData = GlobalData.GetGlobalData();
        // The generator must be stored in GlobalData before AIManager.Initialize runs, because
        // Initialize reads it from there.
        m_gData.m_meEquationGenerator = new MathEquations(m_gData.m_nGrade);
        m_meEquationGenerator = m_gData.m_meEquationGenerator;
        GenerateEquation();
        m_aiManager.Initialize(m_nAnswer, m_gData);
        m_fDamageTimer = 0.0f;
        m_bAnsweredCorrect = false;
        m_aiManager.m_nNumRightAnswersOnScreen = 0;
        m_nLives = 5;
        m_nScoreMultiplier = 0;
        m_nScore = 0;
        if (m_acGameMusic != null)
        {
            audioObject.audio.clip = m_acGameMusic;
            audioObject.audio.volume = 0.5f;
            audioObject.audio.loop = true;
            audioObject.audio.Play();
        }

    }

    public int GetAnswer()
    {
        return m_nAnswer;
    }

    public AIManager GetAIManager()
    {
        return m_aiManager;
    }

    // Update is called once per frame
    void Update()
    {
        // For quick equation testing
        if (Input.GetKeyDown(KeyCode.N))
        {
            m_nLives = 5;
            GenerateEquation();
            AddScore();
        }

        m_aiManager.SpawnWave(m_nAnswer);

        m_fDamageTimer -= Time.deltaTime;

        if (m_fDamageTimer < 0.0f)
            m_fDamageTimer = 0.0f;

        // The tint's alpha is half the damage timer: a hit sets the timer to 1, giving an alpha of
        // 0.5 that fades to 0 over one second.
        m_txBackground.color = new Color(0.73f, 0.73f, 0.73f, m_fDamageTimer * 0.5f);
    }

    public void GenerateEquation()
    {
        // Local variables to store operator values
        int nOperatorValue = 0;

        int nNumOne = 0;
        int nNumTwo = 0;

        // The answer range grows with grade, from 8 at grade 1 to 20 at grade 5; AIManager uses
        // the same formula as its index bound.
        int nRangeIndex = m_gData.m_nGrade * 3 + 5;
        
        m_meEquationGenerator.GenerateEquation(MathEquations.EXPRESSION.Find_Z, nRangeIndex);

        m_sOperator = m_meEquationGenerator.GetEquationOperator();

        // Maps the operator text to the codes 1 to 4 that EquationToImage expects; an unrecognised
        // operator leaves 0.
        switch (m_sOperator)
        {
            case " + ":
                nOperatorValue = 1;
                break;
            case " - ":
                nOperatorValue = 2;
                break;
            case " × ":
                nOperatorValue = 3;
                break;
            case " ÷ ":
                nOperatorValue = 4;
                break;
            default:
                break;
        }

        nNumOne = m_meEquationGenerator.GetXVaribale();
        nNumTwo = m_meEquationGenerator.GetYVaribale();

        // Convert from number to image
        m_numToImage.EquationToImage(nNumOne, nOperatorValue, nNumTwo);

        GenerateResult(nNumOne, nOperatorValue, nNumTwo);

        m_nFirstNumber = nNumOne;
        m_nSecondNumber = nNumTwo;
        // The stored correct answer and m_nAnswer both come from the generator's answer list at
        // RightAnswerIndex.
        m_nCorrectAnswer = m_meEquationGenerator.GetWrongAnswers()[m_meEquationGenerator.RightAnswerIndex];

        float width = 0.8f;

        // Example: with 5 equation images and an answer of 12, x = 0.8 × 5 + 0.1 × 2 = 4.2; the
        // target y is fixed at -4.
        float xPos = width * m_numToImage.m_nNumImages + 0.1f * m_nCorrectAnswer.ToString().Length;
        m_vCorrectPosition = new Vector3(xPos, -4.0f, m_numToImage.transform.position.z);

        // Clearing the count makes AIManager put the new right answer on the next insect it
        // spawns.
        m_aiManager.m_nNumRightAnswersOnScreen = 0;

    }

    public void LoseLife()
    {
        if (m_acIncorrectAnswer != null)
            audioObject.audio.PlayOneShot(m_acIncorrectAnswer);

        m_nLives--;
        m_fDamageTimer = 1.0f;
        // The heart at the new life count is emptied, so with 5 lives the first loss blanks
        // element 4; m_aLives needs at least m_nLives elements.
        m_aLives[m_nLives].GetComponent<GUITexture>().texture = m_txEmptyHeart;

        // A mistake breaks the streak, so the golden-fly icons and the multiplier are reset along
        // with it.
        ResetGoldenFlyUI();

        m_gData.m_nSequentialCorrect = 0;
        m_nScoreMultiplier = 0;

        if (m_nLives <= 0)
        {
            // The score is copied into GlobalData, which persists across scene loads, before the
            // results scene loads.
            m_gData.m_nScore = m_nScore;
            Application.LoadLevel("Results Scene");
        }
    }

    public void ResetGoldenFlyUI()
    {
        for (int i = 0; i < 3; ++i)
            m_aGoldenFlies[i].GetComponent<GUITexture>().texture = m_txGoldenOutline;
    }
    
    public void GotGoldenFly()
    {
        m_nScore += 25;
        m_score.ScoreToImage(m_nScore);
        m_gData.m_nTotalGoldenFlies++;
    }

    public void AddScore()
    {
        m_gData.m_nSequentialCorrect++;
        // The multiplier is the streak divided by 5, capped at 3: a streak of 7 gives 1, and 15 or
        // more gives 3.
        m_nScoreMultiplier = Mathf.Min(m_gData.m_nSequentialCorrect / 5, 3);

        // Check what golden fly to light
        int value = (m_gData.m_nSequentialCorrect / 5) % 3;

        // A BonusPicker must exist in the scene, since its members are used below without a null
        // check.
        BonusPicker bonus = FindObjectOfType<BonusPicker>();

        switch (m_nScoreMultiplier)
        {
            case 1:
                bonus.GetComponent<GUITexture>().texture = bonus.m_tGood;
                break;
            case 2:
                bonus.GetComponent<GUITexture>().texture = bonus.m_tGreat;
                break;
            case 3:
                bonus.GetComponent<GUITexture>().texture = bonus.m_tAwesome;
                break;
            default:
                break;
        }

        // A streak of 5 gives value 1 and lights icon 0, 10 gives 2 and lights icon 1, and 15
        // gives 0 and lights icon 2 plus golden mode. Each icon lights only if it is not already
        // lit.
        switch (value)
        {
            case 0:

                // Value 0 also comes up at streaks 1 to 4 and 16 to 19, so the multiple-of-15 test
                // keeps those from starting golden mode.
                if (m_gData.m_nSequentialCorrect % 15 == 0 && m_gData.m_nSequentialCorrect != 0 && m_aGoldenFlies[2].GetComponent<GUITexture>().texture != m_txGoldenFly)
                {
                    if (bonus.m_acAwesome != null)
                    {
                        audioObject.audio.PlayOneShot(bonus.m_acAwesome);
                    }

                    bonus.Enable();
                    m_aGoldenFlies[2].GetComponent<GUITexture>().texture = m_txGoldenFly;
                    m_aiManager.GoldenMode();

                    if (m_acGoldenMode != null)
                    {
                        // Game music stops while the golden-mode clip plays; GoldenFlyDeath
                        // restarts the Audio object when the round ends.
                        audioObject.audio.Stop();
                        audioObject.audio.PlayOneShot(m_acGoldenMode);

                    }
                }
                    break;
            case 1:

                if (m_aGoldenFlies[0].GetComponent<GUITexture>().texture != m_txGoldenFly)
                {
                    if (bonus.m_acGood != null)
                    {
                        audioObject.audio.PlayOneShot(bonus.m_acGood);
                    }


                    bonus.Enable();
                    m_aGoldenFlies[0].GetComponent<GUITexture>().texture = m_txGoldenFly;
                }
                    break;
            case 2:
                if (m_aGoldenFlies[1].GetComponent<GUITexture>().texture != m_txGoldenFly)
                {
                    m_aGoldenFlies[1].GetComponent<GUITexture>().texture = m_txGoldenFly;
                    if (bonus.m_acGreat != null)
                    {
                        audioObject.audio.PlayOneShot(bonus.m_acGreat);
                    }

                    bonus.Enable();
                }
                    break;
            default:
                break;

        }

        // Each answer earns 100 plus 100 per multiplier level, so at multiplier 2 it earns 300.
        m_nScore += 100 + 100 * m_nScoreMultiplier;
        m_score.ScoreToImage(m_nScore);

        m_aiManager.m_nNumRightAnswersOnScreen = 0;
    }

    private void GenerateResult(int nNumOne, int nOperator, int nNumTwo)
    {
        // The parameters are not read; the answer comes straight from the generator's list.
        m_nAnswer = m_meEquationGenerator.GetWrongAnswers()[m_meEquationGenerator.RightAnswerIndex];
    }
}
