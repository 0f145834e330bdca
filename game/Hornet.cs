using UnityEngine;

public class Hornet : Insect {
	public float m_fMinYDest = -2.5f;                               // Min height hornet will reach vertically
	public float m_fMaxYDest = 2.5f;                              // Max height hornet will reach vertically
	public float m_fMinXDistance = 1;                            // Min distance hornet will fly horizontally
	public float m_fMaxXDistance = 2;                            // Max distance hornet will fly horizontally
	public float m_fStallTime = 0.5f;                              // Delay hornet will have flying towards going backwards
	public float m_fStallTimer;									// Timer for the stall
	private bool m_bStalled;									// Has it reached its target?
	private Vector3 m_v3Destination = new Vector3(0,0,0);
	private bool m_bKilled;										// Did the player kill it or is leaving on its own?

	// Use this for initialization
	protected override void Start () {
		base.Start();
		SelectDestination();
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		m_fStallTimer += Time.deltaTime;
	}

	protected override void ChangeState(InsectState newState) {
		m_eState = newState;
		
		switch (newState) {
		case InsectState.eSpawning:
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
			// Only a hornet that escapes without being swatted costs a life; the flag is set every
			// frame while it falls in eDead.
			if(!m_bKilled){
				m_gameManager.LoseLife();
			}
			m_gameManager.GetAIManager().InsectDeath();
			Destroy(gameObject);
			break;
		default:
			m_eState = InsectState.eLeaving;
			break;
		}
	}
	
	protected override void Movement() {
		switch (m_eState) {
		case InsectState.eSpawning:
			Move ();
			if(renderer.isVisible){
				ChangeState(InsectState.eNormal);
			}
			break;
		case InsectState.eNormal:
			Move();
			break;
		case InsectState.eLeaving:
			Move ();
			break;
		case InsectState.eDead:
			// Marks the kill before the fall can carry the hornet out of bounds and into
			// eReusable.
			m_bKilled = true;
			Falling();
			break;
		default:
			Move();
			break;
		}
	}

	protected override void Move() {
		
		if (!m_bStalled) {
			// Direction is taken from the destination towards the current position, so the negated
			// speed below turns it back towards the destination.
			Vector3 norm = transform.position - m_v3Destination;
			// Z is dropped before normalizing so depth never changes the on-screen direction or
			// speed.
			norm = new Vector3 (norm.x, norm.y, 0);
			norm.Normalize ();
			float fSpeed = -m_fInitialSpeed * Time.deltaTime;
			transform.Translate (new Vector3 (norm.x * fSpeed, norm.y * fSpeed, 0));
			
			// Stall once the horizontal destination is reached
			if ((m_bSpawnedRight && transform.position.x <= m_v3Destination.x)
			    || (!m_bSpawnedRight && transform.position.x >= m_v3Destination.x)) {
				m_bStalled = true;
				m_fStallTimer = 0;
			}
		} else if (m_fStallTimer >= m_fStallTime) {
			m_bStalled = false;
			SelectDestination ();
		}
	}

	// Pick random location for hornet to fly to
	void SelectDestination() {
		float fX = 0;
		float fY = Random.Range (m_fMinYDest, m_fMaxYDest);

		// Fly to the left
		if(m_bSpawnedRight){
			// Each new target lies 1 to 2 units further on from the current x by default, so the
			// hornet keeps advancing across the screen in short hops.
			fX = transform.position.x - Random.Range(m_fMinXDistance, m_fMaxXDistance);
		}
		// Fly to the right
		else{
			fX = transform.position.x + Random.Range(m_fMinXDistance, m_fMaxXDistance);
		}

		m_v3Destination = new Vector3 (fX, fY, 0);
	}
}
