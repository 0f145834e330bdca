/*
 * Opens a fixed external web page through Application.OpenURL when clicked. Every mouse handler
 * defers to BaseButton, so a ButtonManager, if set, runs the action from its Update.
 */
using UnityEngine;

public class URL_Button : BaseButton {

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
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
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Northwind+Studio");
    }
}
