using UnityEngine;

/* Deprecated */
public class NumberScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Needs a GUITexture on the object.
    /// </summary>
    public void ChangeImageGUI(Texture txImage)
    {
        guiTexture.texture = txImage;
    }

    public void ChangeImageSprite(Sprite spImage)
    {
        // Needs a SpriteRenderer on the object.
        GetComponent<SpriteRenderer>().sprite = spImage;
    }
}
