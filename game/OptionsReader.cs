using UnityEngine;

public class OptionsReader : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Empty base; subclasses handle the chosen option.
    /// </summary>
    public virtual void ReadOption(int nOptionSelected)
    {
    }
}
