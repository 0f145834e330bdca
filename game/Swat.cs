using UnityEngine;

public class Swat : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Removes the object once its animator enters the "Die" state.
		if (gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Die")) 
		{             
			Destroy (gameObject);                                                       
		}
	}
}
