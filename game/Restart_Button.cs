/*
 * Restarts play. ButtonFunctionality unfreezes time, clears the GlobalData run counters, resets
 * any GameManager to 5 lives and no score multiplier, then loads "Game Scene" by name.
 */
using UnityEngine;

public class Restart_Button : BaseButton {
	// Use this for initialization
	protected override void Start () {
        base.Start();
    }
	
	// Update is called once per frame
	protected override void Update () {
	
	}

    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();
    }

    protected override void OnMouseDown()
    {
        base.OnMouseDown();
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
    }

    public override void ButtonFunctionality()
    {
        // Restores normal time, which Pause_Button sets to 0, so the reloaded scene does not start
        // frozen.
        Time.timeScale = 1;

		GlobalData pGlobalData = GlobalData.GetGlobalData();
        pGlobalData.m_nSequentialCorrect = 0;
        pGlobalData.m_nTotalCorrect = 0;
		pGlobalData.m_nTotalGoldenFlies = 0;

        GameManager pGameManager = FindObjectOfType<GameManager>();

        if (pGameManager)
        {
            pGameManager.m_nLives = 5;
            pGameManager.m_nScoreMultiplier = 0;
        }

        Application.LoadLevel("Game Scene");
    }
}
