/*
 * Once at Start, sets this object's GUITexture to the background assigned for the grade stored in
 * GlobalData.
 */
using UnityEngine;

public class BackgroundPicker : MonoBehaviour {


    public Texture m_tGrade1;
    public Texture m_tGrade2;
    public Texture m_tGrade3;
    public Texture m_tGrade4;
    public Texture m_tGrade5;

    private GlobalData m_gData;
    /// <summary>
    /// Defaults to 1, but Start overwrites it from GlobalData before it is used.
    /// </summary>
    int m_nGrade = 1;
	// Use this for initialization
	void Start () {

        m_gData = GlobalData.GetGlobalData();

        m_nGrade = m_gData.m_nGrade;

        // Grades outside 1 to 5 leave whatever texture the GUITexture already had.
        switch (m_nGrade)
        {
            case 1:
                gameObject.GetComponent<GUITexture>().texture = m_tGrade1;
                break;
            case 2:
                gameObject.GetComponent<GUITexture>().texture = m_tGrade2;
                break;
            case 3:
                gameObject.GetComponent<GUITexture>().texture = m_tGrade3;
                break;
            case 4:
                gameObject.GetComponent<GUITexture>().texture = m_tGrade4;
                break;
            case 5:
                gameObject.GetComponent<GUITexture>().texture = m_tGrade5;
                break;
            default:
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {

	}
}
