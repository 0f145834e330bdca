/*
 * Drives the ordinary number-carrying fly. It zigzags as it crosses the screen, keeps its number
 * label beside it, and after a correct swat flies that number into the equation before scoring.
 * Update flips the vertical direction on a timer and calls the base update. It then moves the
 * label through three phases: following the fly, travelling to GameManager's correct position, and
 * a score delay after which a new equation is generated and points are awarded. ChangeState spawns
 * the swat effect on death; when the fly is recycled, it updates AIManager's counts and then
 * destroys the object.
 */
using UnityEngine;

public class BasicFly : Insect
{

    float m_fTimer;
    float m_fVerticalTime = 1.0f;
    float m_fVerticalSpeed = 1.0f;
    bool m_bUp = true;
    
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        // The direction flips every m_fVerticalTime seconds, so with the defaults the fly
        // alternately climbs one unit and drops one unit.
        m_fTimer += Time.deltaTime;

         if(m_fTimer >= m_fVerticalTime)
         {
             m_fTimer = 0.0f;
             m_bUp = !m_bUp;
         }

        base.Update();

         if (m_insectNumber != null)
         {
             if (!m_bAnsweredCorrect)
             {
                 float offset = 0.0f;
                 if(m_bSpawnedRight)
                 {
                     offset = -m_v2NumberOffset.x;
                 }
                 else
                 {
                    offset = m_v2NumberOffset.x;
                 }

                 // The label is scaled to two-thirds of the fly's starting x scale.
                 m_insectNumber.UpdatePositionFly(new Vector3(transform.position.x + offset, transform.position.y + m_v2NumberOffset.y, transform.position.z), m_bSpawnedRight, m_v3IntialScale.x / 1.5f);
             }
             else if (!m_bInPosition)
             {
                 Quaternion originalRotation = transform.rotation;
                 // Rotation is cleared while moving the number so a rotated parent does not bend
                 // its path, then restored.
                 transform.rotation = Quaternion.identity;
                 m_insectNumber.GoToEquation(m_vAnswerVector * Time.deltaTime);
                 transform.rotation = originalRotation;

                 Vector3 pos = m_insectNumber.m_movingNumbers[0].GetComponent<Transform>().position;
                 Vector3 correctPos = m_gameManager.m_vCorrectPosition;
                 // The number counts as arrived when it is within 0.15 units of the target or has
                 // dropped below y = -4.5, so a number that misses the target still finishes.
                 if (Vector3.Distance(pos, correctPos) < 0.15f
                     || pos.y < -4.5f)
                 {
                     m_bInPosition = true;

                     m_insectNumber.AtEquation(m_gameManager.m_vCorrectPosition);
                 }
             }
             else
             {
                 // After arrival, scoring waits for m_fScoreDelay to run out. It then generates
                 // the next equation, moves the label back to the fly, clears both answered flags
                 // and adds the score.
                 m_fScoreDelay -= Time.deltaTime;

                 if (m_fScoreDelay < 0.0f)
                 {
                     m_gameManager.GenerateEquation();
                     m_insectNumber.transform.position = transform.position;
                     m_bAnsweredCorrect = false;
                     m_gameManager.m_bAnsweredCorrect = false;
                     m_gameManager.AddScore();
                     m_gData.m_nTotalCorrect++;

                 }
             }
         
         }
    }

    protected override void Move()
    {
        // Determine any bonus speed we should have based on sequential correct
        float bonusSpeedLevel = 0.0f;
        if (m_gData != null)
        {
            // Integer division makes the bonus step up once per five correct answers, capped at 3.
            // With 12 in a row the level is 2, so a speed of 2 becomes 2 + 2 × 0.2 = 2.4.
            bonusSpeedLevel = Mathf.Min(m_gData.m_nSequentialCorrect / 5, 3);
        }

        // While spawning, the fly moves only horizontally; every other state uses the zigzag.
        if (m_eState == InsectState.eSpawning)
        {
            transform.Translate(new Vector3(((m_fSpeed + bonusSpeedLevel * (m_fSpeed * 0.1f)) * Time.deltaTime), 0.0f, 0.0f));
        }
        else
        {
            if(m_bUp)
                transform.Translate(new Vector3(((m_fSpeed + bonusSpeedLevel * (m_fSpeed * 0.1f)) * Time.deltaTime) , m_fVerticalSpeed * Time.deltaTime, 0.0f));
            else
                transform.Translate(new Vector3(((m_fSpeed + bonusSpeedLevel * (m_fSpeed * 0.1f)) * Time.deltaTime), -m_fVerticalSpeed * Time.deltaTime, 0.0f));
        }
    }

    protected override void Enrage()
    {
        m_bEnraged = true;
        GetComponent<Animator>().Play("EnragedFly");
    }

    protected override void ChangeState(InsectState newState)
    {
        m_eState = newState;

        switch (newState)
        {
            case InsectState.eSpawning:
                break;
            case InsectState.eNormal:
                break;

            case InsectState.eLeaving:
                break;

            case InsectState.eDead:
                Swat swat = (Swat)Instantiate(m_swatPrefab);
                swat.transform.position = this.transform.position;
                break;

            case InsectState.eReusable:
                if (m_gameManager)
                {
                    // If we just killed a fly with the correct answer, decrement out current on screen
                    if (m_eType == Spawner.InsectType.eBFly && m_gameManager.GetAnswer() == m_nNumber && m_gameManager.GetAnswer() == m_nCurrCorrect)
                    {
                        m_gameManager.m_aiManager.m_nNumRightAnswersOnScreen--;
                    }

                    // Lowering AIManager's live count lets the next SpawnWave replace this fly.
                    m_gameManager.GetAIManager().InsectDeath();
                    if (m_insectNumber != null)
                        m_insectNumber.Remove();
                }
                Destroy(gameObject);
                break;

            // Any state not listed is stored as leaving instead.
            default:
                m_eState = InsectState.eLeaving;
                break;
        }
    }
}
