/*
 * Declares the four name-based axis and button queries that HumanController and AIController
 * answer.
 */
using UnityEngine;

public abstract class InputController : MonoBehaviour
{
    public abstract float GetAxis(string name);
    public abstract bool GetButton(string name);
    public abstract bool GetButtonDown(string name);
    public abstract bool GetButtonUp(string name);
}
