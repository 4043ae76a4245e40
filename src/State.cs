/*
 * Keeps one fighter's health, meter, state flags and attack damage values for other scripts to
 * read and write. Start caches the round music handler, and 0.3 seconds later a coroutine checks
 * the scores on the GameControllerScript of "GameStateStuff". Between rounds it restores this
 * fighter's saved ultra, and once the match is decided it resets the controller, empties the meter
 * and restarts the music.
 */
using UnityEngine;
using System.Collections;

public class State : MonoBehaviour
{
	//CONSTANTS
	public float health = 300;
	public float maxHealth = 300;

	public float maxUltra = 260;

	public Texture2D portrait;

	//ULTRA SECTION
	public Texture2D ultra1;
	public Texture2D ultra2;

	//CHANGEABLE VARIABLES
	public float ultra = 0;
	//Blob Scale
	public float blobScale = 1;

	//STATES
	public bool blocking;
	public bool inverse;

	//MUSIC SCRIPT
	RoundMusicHandler music;

	public string hlper = "===== ATTACK DAMAGES =====";

	public int lightAttack = 10;
	public int mediumAttack = 30;
	public int heavyAttack = 30;
	public int ultra1Attack = 30;
	public int ultra2Attack = 40;
	public int crouchLightAttack = 10;
	public int crouchMediumAttack = 20;
	public int crouchHeavyAttack = 30;
	public int airAttack = 20;

	void Start()
	{
		music = RoundMusicHandler.GetInstance ().GetComponent<RoundMusicHandler> ();
		StartCoroutine (WaitforGameobject (0.3f));
	}

	void Update()
	{
	}

	/// <summary>
	/// Ultra 250 plus 20 with maxUltra 260 gives 260, and a negative amount drains the meter, so 5
	/// minus 10 stops at 0.
	/// </summary>
	public void increaseUltra(float amount)
	{
		//Clamps the ultra value between 0 and MAX ULTRA.
		ultra = Mathf.Clamp(ultra + amount, 0, maxUltra);
	}

	IEnumerator WaitforGameobject(float seconds)
	{
		yield return new WaitForSeconds (seconds);

		// The saved value is chosen by the root object's tag, so the fighter must sit under a root
		// tagged "Player 1" or "Player 2"; any other tag keeps the current ultra.
		if (GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P1Score != 0 || GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P2Score != 0) 
		{
			if (this.transform.root.tag == "Player 1") 
			{
				ultra = GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P1Ultra;

			} else if (this.transform.root.tag == "Player 2") 
			{
				ultra = GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P2Ultra;
			}
		}

		// This check runs after the restore above, so at 2–0 the saved meter is loaded and then
		// zeroed, while at 1–0 it is kept.
		if (GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P1Score + GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P2Score >= 3 || GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P1Score == 2 || GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().P2Score == 2) 
		{
			GameObject.Find ("GameStateStuff").GetComponent<GameControllerScript> ().Reset ();

			ultra = 0;

			music.StartSound ();
		}
	}
}
