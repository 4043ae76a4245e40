/*
 * When active is set in the inspector, switches to a full-screen x × y resolution (1600×900 by
 * default) on Awake.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour 
{
	public bool active = false;
	public int x = 1600;
	public int y = 900;

	void Awake () 
	{
		if(active)
		{
			Screen.SetResolution(x, y, true);
		}
	}
}
