/*
 * On start, fades in and sets the flipbook to its Loading action.
 */
using UnityEngine;

public class LoadBehaviour : MonoBehaviour 
{
	void Start () 
	{
		CameraFade.StartAlphaFade(Color.black, true, 1, 2);
		GetComponent<FlipbookAnimation>().setActiveAction("Loading");
	}
	
	void Update () 
	{
	
	}
}
