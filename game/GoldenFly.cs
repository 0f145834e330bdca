/*
 * Golden bonus fly used during golden mode. A swat awards golden-fly points through GameManager,
 * and recycling tells AIManager so it can end golden mode. Its movement adds a random vertical
 * jitter as it crosses.
 */
using UnityEngine;

public class GoldenFly : Insect
{

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    protected override void ChangeState(InsectState newState)
    {
        m_eState = newState;

        switch (newState)
        {
            case InsectState.eSpawning:
                gameObject.SetActive(true);
                break;
            case InsectState.eNormal:
                break;

            case InsectState.eLeaving:
                break;

            case InsectState.eDead:
                Swat swat = (Swat)Instantiate(m_swatPrefab);
                swat.transform.position = this.transform.position;

                if (m_gameManager)
                {
                    m_gameManager.GotGoldenFly();
                }
                break;

            case InsectState.eReusable:
                if(m_gameManager)
                {
                    m_gameManager.GetAIManager().GoldenFlyDeath();
                }
                Destroy(gameObject);
                break;

            default:
                m_eState = InsectState.eLeaving;
                break;
        }
    }

    protected override void Move()
    {
        float verticalTranslate = Random.Range(-5.0f, 5.0f) * Time.deltaTime;

        // Re-rolls the vertical step until the new y stays within ±3 of zero; horizontal motion is
        // not affected.
        while (Mathf.Abs(verticalTranslate + transform.position.y) > 3.0f)
            verticalTranslate = Random.Range(-5.0f, 5.0f) * Time.deltaTime;

        transform.Translate(new Vector3(m_fSpeed * Time.deltaTime, verticalTranslate, 0.0f));
    }
}
