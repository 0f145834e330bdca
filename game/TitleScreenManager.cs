using UnityEngine;

/// <summary>
/// Currently has no behaviour; its Start and Update are empty.
/// </summary>
public class TitleScreenManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
