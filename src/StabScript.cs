/*
 * Shakes the object's rotation with iTween.PunchRotation, by amountX and amountY on the two axes
 * over time seconds. With debug on, Stab is called every frame.
 */
using UnityEngine;

public class StabScript : MonoBehaviour 
{
	public bool debug = false;
	public int amountX = 30;
	public int amountY = 30;
	public float time = 2;

	void Start() 
	{
	
	}
	
	void Update() 
	{
		if (debug)
		{
			Stab();
		}
	}
	
	public void Stab()
	{
		iTween.PunchRotation(gameObject, iTween.Hash("x", amountX, "y", amountY, "time", time));
	}
}
