/*
 * Runs the round-start input lock and the on-screen banners. Start hides both winner banners and
 * the Winner banner, and sets both fighters' CombatBehaviour to no input with attackPressedOnce
 * true. A 3-second coroutine then reverses both flags. Each public method starts a coroutine that
 * enables a GUITexture, queues iTween moves to slide it in and out, and disables it after a fixed
 * wait.
 */
using UnityEngine;
using System.Collections;

public class CameraTextScript : MonoBehaviour {
	public GameObject LastermannWin;
	public GameObject Slenderwin;
	public GameObject ultraAttackBanner;
	public GameObject Winner;
	private string text;
	//CombatBehaviour Script von Player 1
	private CombatBehaviour P1Combat;
	//CombatBehaviour Script von Player 2
	private CombatBehaviour P2Combat;
	// Use this for initialization
	void Start () {
		//Zuweisung Script von Player 1 name im editor 
		P1Combat = GameObject.Find("Player 1").GetComponent<CombatBehaviour>();
		//Zuweisung Script von Player 2 name im editor 
		P2Combat = GameObject.Find("Player 2").GetComponent<CombatBehaviour>();
		//Start GUI-Befehle (erst ready dann los)
        LastermannWin.guiTexture.enabled = false;
        Slenderwin.guiTexture.enabled = false;
        Winner.guiTexture.enabled = false;
		P1Combat.attackPressedOnce = true;
		P2Combat.attackPressedOnce = true;
		P1Combat.allowInput = false;
		P2Combat.allowInput = false;
		StartCoroutine(waitTime(3));
	}
	public void ShowWinner(string winner)
	{
        // Any name other than "Lastermann", including an empty one, shows the Slender banner.
        if (winner == "Lastermann")
        {
            StartCoroutine(showWinnerLaster(4f));
        }
        else
        {
            StartCoroutine(showWinnerSlender(4f));
        }
	}
    public void showUltraIndicator()
    {
        StartCoroutine(setUltraIndicator(2.7f));
    }
    public void showWinnerIndicator()
    {
        // The display time is read from GameControllerScript on the object named "GameStateStuff",
        // which is looked up on every call.
        StartCoroutine(setWinnerIndicator(GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().deathAndWinTime));
    }
    IEnumerator setUltraIndicator(float seconds)
    {
        ultraAttackBanner.guiTexture.enabled = true;
        // The second tween waits 2 seconds and finishes at 2.5 seconds, so the banner leaves the
        // screen before it is disabled at 2.7 seconds.
        iTween.MoveTo(ultraAttackBanner, iTween.Hash("y", 0.2f, "time", 0.5f, "easetype", "easeoutcubic"));
        iTween.MoveTo(ultraAttackBanner, iTween.Hash("y", -0.3f, "time", 0.5f, "delay", 2f, "easetype", "easeincubic"));
        yield return new WaitForSeconds(seconds);
        ultraAttackBanner.guiTexture.enabled = false;
    }
    IEnumerator setWinnerIndicator(float seconds)
    {
        Winner.guiTexture.enabled = true;
        iTween.MoveTo(Winner, iTween.Hash("y", 0.2f, "time", 0.5f, "easetype", "easeoutcubic"));
        // The exit tween starts at deathAndWinTime minus 0.6 and lasts 0.5 seconds, so it ends 0.1
        // seconds before the banner is disabled. For example, a value of 3 gives a start at 2.4,
        // an end at 2.9 and the disable at 3.
        iTween.MoveTo(Winner, iTween.Hash("y", -0.3f, "time", 0.5f, "delay", GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().deathAndWinTime-0.6f, "easetype", "easeincubic"));
        yield return new WaitForSeconds(seconds);
        Winner.guiTexture.enabled = false;
    }
	IEnumerator showWinnerLaster(float seconds)
	{
        LastermannWin.guiTexture.enabled = true;
        // MoveFrom slides the banner in from x -0.8 to where it was placed over 0.8 seconds. The
        // MoveTo exit then runs from 2 to 2.6 seconds, and the banner is hidden at 4 seconds.
        iTween.MoveFrom(LastermannWin, iTween.Hash("x", -0.8, "time", 0.8, "delay", 0.0, "easetype", "easeincubic"));
        iTween.MoveTo(LastermannWin, iTween.Hash("x", 1.5, "time", 0.6, "delay", 2, "easetype", "easeincubic"));
        yield return new WaitForSeconds(seconds);
        LastermannWin.guiTexture.enabled = false;
	}
    IEnumerator showWinnerSlender(float seconds)
    {
        Slenderwin.guiTexture.enabled = true;
        iTween.MoveFrom(Slenderwin, iTween.Hash("x", -0.8, "time", 0.8, "delay", 0.0, "easetype", "easeincubic"));
        iTween.MoveTo(Slenderwin, iTween.Hash("x", 1.5, "time", 0.6, "delay", 2, "easetype", "easeincubic"));
        yield return new WaitForSeconds(seconds);
        Slenderwin.guiTexture.enabled = false;
    }
	/// <summary>
	/// Both flags are restored together, so input returns only after the full delay.
	/// </summary>
	IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		P1Combat.allowInput = true;
		P2Combat.allowInput = true;
		P1Combat.attackPressedOnce = false;
		P2Combat.attackPressedOnce = false;
	}
}
