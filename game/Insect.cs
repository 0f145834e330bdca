/*
 * Runs a clickable insect through a state machine. Spawn sets its side, speed sign and facing,
 * then enters eSpawning. Each frame Update calls Movement, which acts on m_eState, and then checks
 * bounds. A left click kills the insect once the shared input timer has run out. For an eBFly
 * whose number matches the game manager's answer, the click sends that number toward the equation;
 * otherwise it enrages the insect, sends it leaving and costs a life. Leaving the play area moves
 * the insect to eReusable, which reports the death and destroys the object.
 */
using UnityEngine;

public class Insect : MonoBehaviour
{
	// Insect States
	public enum InsectState {
		eSpawning,
		eNormal,
		eLeaving,
		eDead,
		eReusable,
	};

	// Insect Properties
	public float m_fInitialSpeed = 1;
	public float m_fFallRate = -3;
    public Vector2 m_v2NumberOffset = new Vector2( 0, 0 );
	public NumberToImage m_insectNumber;
	public Swat m_swatPrefab;
    public Vector3 m_vAnswerVector;
    public Vector3 m_v3IntialScale = new Vector3(1, 1, 1);
    public AudioClip m_acHit;

    protected bool m_bAnsweredCorrect;
    protected int m_nCurrCorrect;

    protected GameManager m_gameManager;
    /// <summary>
    /// Stays eReusable until Spawn calls ChangeState(eSpawning).
    /// </summary>
    protected InsectState m_eState = InsectState.eReusable;
    protected int m_nNumber;
	protected bool m_bEnraged;
    protected float m_fSpeed = 1;
	protected bool m_bSpawnedRight = true;
	protected float m_fRotation;
    public GlobalData m_gData;
    protected float m_fScoreDelay;
    protected bool m_bInPosition;
    protected Spawner.InsectType m_eType;

	// Use this for initialization
	protected virtual void Start () {
        m_gData = GlobalData.GetGlobalData();
        m_bAnsweredCorrect = false;
        m_fScoreDelay = 1f;
        m_bInPosition = false;
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		Movement();
        if (!m_bAnsweredCorrect)
        {
            CheckForOutOfBounds();
        }
	}

	void OnMouseOver(){
		if(m_gData.m_fAllowInputTimer <= 0){
			GetInput();
		}
	}

	// Sets the insects number
	public void AssignNumber(int nNumber, bool rightSide){
		m_nNumber = nNumber;
        // For example, an initial x scale of 1.5 gives a number scale of 1, so the number sits
        // exactly m_v2NumberOffset.x to one side.
        float tempScale = m_v3IntialScale.x / 1.5f;
        float tempOffset = 0;

        if (rightSide) {
            tempOffset = m_v2NumberOffset.x * tempScale;
        } else {
            tempOffset = -m_v2NumberOffset.x * tempScale;
        }

        // These subtract from the serialized field itself, so each call to AssignNumber lowers the
        // y offset again for grades 1 and 2.
        if (GlobalData.GetGlobalData().m_nGrade == 1)
        {
            m_v2NumberOffset.y -= .15f;
        }

        if (GlobalData.GetGlobalData().m_nGrade == 2)
        {
            m_v2NumberOffset.y -= .085f;
        }
        m_insectNumber.SolutionToImageFly(nNumber, tempScale);
        m_insectNumber.UpdatePositionFly(new Vector3( transform.position.x + tempOffset, transform.position.y + m_v2NumberOffset.y, transform.position.z), m_bSpawnedRight, tempScale);
        // Reads m_gameManager, which only Spawn sets, so Spawn must run before AssignNumber.
        m_nCurrCorrect = m_gameManager.m_nCorrectAnswer;
	}
	
	// Spawn insect
    public void Spawn(bool bSpawnRight, GameManager gameManager, Spawner.InsectType eType)
    {
        m_gameManager = gameManager;
        m_bSpawnedRight = bSpawnRight;
        m_eType = eType;
		
		// Spawn on right side
		if(bSpawnRight){
            // Right-spawned insects travel left with negative speed and are mirrored by negating
            // the x scale.
            m_fSpeed = -m_fInitialSpeed;
            transform.localScale = new Vector3(-m_v3IntialScale.x, m_v3IntialScale.y, m_v3IntialScale.z);
		}
		// Spawn on left side
		else{
			m_fSpeed = m_fInitialSpeed;
            transform.localScale = m_v3IntialScale;
		}


        if (m_eType == Spawner.InsectType.eGFly)
        {
            m_gameManager.GetAIManager().m_nSpawnedGoldenFlies++;
        }

		ChangeState(InsectState.eSpawning);
    }
	
	// Change states
	protected virtual void ChangeState(InsectState newState) {
		m_eState = newState;
		
		switch (newState) {
		case InsectState.eSpawning:
			gameObject.SetActive(true);
			break;
		case InsectState.eNormal:
			break;
		case InsectState.eLeaving:
			break;
		case InsectState.eDead:
			Swat swatEffect = (Swat)(Instantiate (m_swatPrefab));
			swatEffect.transform.position = transform.position;
			break;
		case InsectState.eReusable:
			// The null check lets an insect that never went through Spawn still reach eReusable.
			if(m_gameManager){
				m_gameManager.GetAIManager().InsectDeath();
			}
			Destroy(gameObject);
			break;
		default:
			m_eState = InsectState.eLeaving;
			break;
		}
	}
	
	// Contains states of movement
	protected virtual void Movement() {
		switch (m_eState) {
		case InsectState.eSpawning:
			Move ();
			// The insect keeps moving until the renderer reports it on screen. CheckForOutOfBounds
			// ignores eSpawning, so an off-screen spawn point is not destroyed straight away.
			if(renderer.isVisible){
				ChangeState(InsectState.eNormal);
			}
			break;
		case InsectState.eNormal:
			Move();
			break;
		case InsectState.eLeaving:
			// Three Move calls per frame make a leaving insect travel three times as fast.
			Move ();
            Move();
            Move();
			break;
		case InsectState.eDead:
			Falling();
			break;
		default:
			Move();
			break;
		}
	}
	
	protected virtual void Move() {
		transform.Translate(new Vector3(m_fSpeed * Time.deltaTime, 0, 0));
	}

	// Enrages the insect
	protected virtual void Enrage(){
		m_bEnraged = true;
    }

	// Falling down while spinning
	protected void Falling () {
        // Make sure insect is no longer animating
        GetComponent<Animator>().speed = 0;

        // Make the fly rotate
        if (m_fRotation < 1f)
        {
            // Ramps from 0 to 1 over one second of falling, then clamps at 1.
            m_fRotation += Time.deltaTime;
            if (m_fRotation > 1) {
                m_fRotation = 1;
            }
        }

        if (m_bAnsweredCorrect) {
			// A correctly answered insect skips CheckForOutOfBounds in Update. Once outside the
			// area it just stays upright here instead of being destroyed.
			if( transform.position.x < -10 || transform.position.x > 10 || transform.position.y < -6 || transform.position.y > 6){
				transform.rotation = Quaternion.identity;
				return;
			}
		}
        // The rotation is reset before translating, so the fall runs along the world's down axis.
        // With m_fFallRate at -3, the insect drops 3 units per second.
        transform.rotation = Quaternion.identity;
        transform.Translate(Vector3.down * -m_fFallRate * Time.deltaTime);
        float fPolarity = 1;
        if(!m_bSpawnedRight){
            fPolarity = -1;
        }
        // Spin angle is 180 * m_fRotation degrees, for example 90 after half a second.
        // Left-spawned insects spin the other way.
        transform.Rotate(Vector3.forward, 180 * fPolarity * m_fRotation);
	}

	void GetInput() {
		// Not enraged
		if(!m_bEnraged){
			// Kill the insect
			bool bLeft = Input.GetMouseButtonDown(0);
			// Checking eDead stops a second click from re-killing a falling insect.
			if(bLeft && m_eState != InsectState.eDead){
                if (m_acHit != null)
                {
                    audio.PlayOneShot(m_acHit);
                }
                ChangeState(InsectState.eDead);
                if (m_eType == Spawner.InsectType.eBFly && m_gameManager != null)
                {
                    if (m_gameManager.GetAnswer() == m_nNumber)
                    {
                        // The manager's shared flag means only the first correct click per
                        // question is handled, even if several flies carry the answer.
                        if (!m_gameManager.m_bAnsweredCorrect)
                        {
                            m_gameManager.m_bAnsweredCorrect = true;
                            m_bAnsweredCorrect = true;

                            // The rotation is cleared while the number is set up and measured,
                            // then restored at the end of this block.
                            Quaternion qTemp = transform.rotation;
                            transform.rotation = Quaternion.identity;

                            for (int i = 0; i < m_insectNumber.m_movingNumbers.Length; i++)
                            {
                                m_insectNumber.m_movingNumbers[i].transform.localScale = new Vector3(1, 1, 1);
                            }

                            m_insectNumber.GoToEquationSetup();


                            m_insectNumber.transform.position = transform.position;

                            // Offset from the first moving digit to the manager's correct-answer
                            // position.
                            m_vAnswerVector = new Vector3(m_gameManager.m_vCorrectPosition.x - m_insectNumber.m_movingNumbers[0].GetComponent<Transform>().position.x, m_gameManager.m_vCorrectPosition.y - m_insectNumber.m_movingNumbers[0].GetComponent<Transform>().position.y, m_gameManager.m_vCorrectPosition.z - m_insectNumber.m_movingNumbers[0].GetComponent<Transform>().position.z);

                            transform.rotation = qTemp;

                            // Play SFX for answering question
                            if (m_gameManager.m_acCorrectAnswer != null)
                            {
                                m_gameManager.audio.PlayOneShot(m_gameManager.m_acCorrectAnswer);
                            }
                        }
                    }
                    else {
                        // Once enrage there is no switching back
                        if (!m_bEnraged) {
                            // The state was just set to eDead, but eLeaving replaces it, so the
                            // insect flies off instead of falling; the swat effect has already
                            // been created. Because m_bEnraged is now set, GetInput ignores
                            // further clicks on it.
                            Enrage();
                            ChangeState(InsectState.eLeaving);
                            m_gameManager.LoseLife();
                        }
                    }
                }
                if (m_eType == Spawner.InsectType.eGFly)
                {
                }
			}
		}
	}

	void CheckForOutOfBounds() {
		// The play area is x in [-10, 10] and y in [-6, 6]; eReusable destroys the object.
		if (m_eState != InsectState.eSpawning) {
			if( transform.position.x < -10 || transform.position.x > 10 || transform.position.y < -6 || transform.position.y > 6)
            {
				ChangeState(InsectState.eReusable);
			}
		}
	}
};
