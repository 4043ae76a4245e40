// Stand-in for the OUYA SuperInputMapper (pad button mapping): the pad buttons are named inputs of the host.
using UnityEngine;

public static class SuperInputMapper
{
	public static bool GetButtonDown(OuyaSDK.KeyEnum key) { return Input.GetButtonDown(key.ToString()); }
}
