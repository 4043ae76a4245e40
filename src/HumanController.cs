/*
 * Answers each axis and button query by passing the name straight to Unity's Input class, so it
 * reads whatever the project's input settings bind to that name.
 */
using UnityEngine;
using System;

public class HumanController : InputController
{
    public override float GetAxis(String name)
    {
        return Input.GetAxis(name);
    }

    public override bool GetButton(String name)
    {
        return Input.GetButton(name);
    }

    public override bool GetButtonDown(String name)
    {
        return Input.GetButtonDown(name);
    }

    public override bool GetButtonUp(String name)
    {
        return Input.GetButtonUp(name);
    }
    
}
