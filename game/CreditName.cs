using UnityEngine;

/// <summary>
/// Shows a member image while the mouse is over this name; m_memberImage must be assigned.
/// </summary>
public class CreditName : MonoBehaviour
{
    public GameObject m_memberImage;

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseEnter()
    {
            m_memberImage.SetActive(true);
    }
    void OnMouseExit()
    {
            m_memberImage.SetActive(false);
    }
}
