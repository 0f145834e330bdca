/*
 * Plays a logo movie when started in the first scene, then keeps one spawned audio object and this
 * object alive across scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public partial class VideoPlay : MonoBehaviour
{
	public GameObject audioObject;
	public bool count;
	public VideoPlay()
	{
		count = true;
	}
	public virtual void Start()
	{
		if (Application.loadedLevel == 0)
		{
			Handheld.PlayFullScreenMovie("NewValvaLixLogo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			Application.LoadLevel(1);
		}
		// Any existing object tagged Audio means a copy already persists, so this one destroys
		// itself instead of spawning another.
		if (!GameObject.FindWithTag("Audio"))
		{
			GameObject audioInstance = (GameObject)UnityEngine.Object.Instantiate(audioObject, this.transform.position, Quaternion.identity);
			count = false;
			Application.DontDestroyOnLoad(this.gameObject);
			Application.DontDestroyOnLoad(audioInstance);
		}
		else
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	public virtual void Main()
	{
	}
}
