/*
 * Plays the round-start banners each time the object is enabled. Ready, Set and Fight slide in
 * from x = −0.4 and out to x = 1.5 one after another, and a round banner chosen from the combined
 * score drops in from y = 4 after 0.3 s. All banners are hidden 3 s after enabling. With showtime
 * 1 and waittime 0.2, Ready is shown from 0 to 1 s, Set from 1.2 to 2.2 s, and Fight enters at 2.4
 * s with its exit delayed 3.04 s.
 */
using UnityEngine;
using System.Collections;

public class PresentationScreen : MonoBehaviour 
{

	public GameObject Ready;
	public GameObject Set;
	public GameObject Fight;

	public GameObject Round1;
	public GameObject Round2;
	public GameObject Round3;

	public float showtime = 1.0f;
	public float waittime = 0.2f;

	// Use this for initialization
	void OnEnable () 
	{
		Ready.guiTexture.enabled = true;
		Set.guiTexture.enabled = true;
		Fight.guiTexture.enabled = true;

		StartCoroutine(waitForLoad(0.3f));
		
		//ReadyMove
		iTween.MoveFrom(Ready, iTween.Hash("x", -0.4, "time", 0.6, "delay", 0.0));
		iTween.MoveTo(Ready, iTween.Hash("x", 1.5, "time", 0.6, "delay", showtime, "easetype", "easeincubic"));
		
		//Set
		iTween.MoveFrom(Set, iTween.Hash("x", -0.4, "time", 0.6, "delay", showtime + waittime));
		iTween.MoveTo(Set, iTween.Hash("x", 1.5, "time", 0.6, "delay", 1+showtime+waittime, "easetype", "easeincubic"));
		
		//Fight
		iTween.MoveFrom(Fight, iTween.Hash("x", -0.4, "time", 0.6, "delay", 1+showtime+waittime+waittime));
		iTween.MoveTo(Fight, iTween.Hash("x", 1.5, "time", 0.6, "delay", 2+ showtime + waittime*waittime, "easetype", "easeincubic"));

		StartCoroutine(Hide(3f));
	}

	IEnumerator Hide(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Ready.guiTexture.enabled = false;
		Set.guiTexture.enabled = false;
		Fight.guiTexture.enabled = false;

		Round1.guiTexture.enabled = false;
		Round2.guiTexture.enabled = false;
		Round3.guiTexture.enabled = false;
	}


	IEnumerator waitForLoad(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		
		// A combined score of 0 picks Round1 and 1 picks Round2. A 1–1 score picks Round3, and any
		// other score falls back to Round1. The total is tested first, so 1–1 (total 2) reaches
		// the third branch.
		if(GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score + GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P2Score == 0)
		{
			Round1.guiTexture.enabled = true;
			
			iTween.MoveFrom(Round1, iTween.Hash("y",4, "time",0.6, "delay",0.0));
			iTween.MoveTo(Round1, iTween.Hash("y", 1.5,"time",0.6,  "delay",2, "easetype","easeincubic"));
		}
		else if(GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score + GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P2Score == 1)
		{
			Round2.guiTexture.enabled = true;
			
			iTween.MoveFrom(Round2, iTween.Hash("y",4, "time",0.6, "delay",0.0));
			iTween.MoveTo(Round2, iTween.Hash("y", 1.5,"time",0.6,  "delay",2, "easetype","easeincubic"));
		}
		else if(GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score == 1 && GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P2Score == 1)
		{
			Round3.guiTexture.enabled = true;
			
			iTween.MoveFrom(Round3, iTween.Hash("y",4, "time",0.6, "delay",0.0));
			iTween.MoveTo(Round3, iTween.Hash("y", 1.5,"time",0.6,  "delay",2, "easetype","easeincubic"));
		}
		else
		{
			Round1.guiTexture.enabled = true;
			
			iTween.MoveFrom(Round1, iTween.Hash("y",4, "time",0.6, "delay",0.0));
			iTween.MoveTo(Round1, iTween.Hash("y", 1.5,"time",0.6,  "delay",2, "easetype","easeincubic"));
		}
	}
}
