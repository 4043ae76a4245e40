/*
 * Keeps match state across scene loads: round wins, stored ultra values and time scale. Playerwon
 * adds a win, waits for the win and death animations, then reloads the current scene or, once a
 * player reaches two wins, opens the replay menu and resets. Every second it compares the joystick
 * count with the count taken at Start and shows a reconnect overlay when it drops.
 */
using UnityEngine;
using System.Collections;

public class GameControllerScript: MonoBehaviour {
	public int P1Score = 0, P2Score=0;
	public float P1Ultra, P2Ultra;
	public float deathAndWinTime;
	public int joysticks;
	public float slowMoTime = 0.5f;
	public Texture ConnectionMenuBackground;
	public bool joystickConnected = false;
	public bool showConnectionMenu = false;
	CameraBehaviour CamBehaviour;

	EffectHandler effect;
	RoundMusicHandler music;

	private static GameObject Instance;
	private GUISkin mySkin;

	/// <summary>
	/// Lazily creates a "GameStateStuff" object with this component on the first call; later calls
	/// return the same object.
	/// </summary>
	public static GameObject GetInstance() {
		if (Instance == null) {
			Instance = new GameObject("GameStateStuff");
			Instance.AddComponent<GameControllerScript>();
		}
		return Instance;
	}
	
	void Awake() {
		Screen.showCursor = false;
		// Survives scene reloads, so scores carry between rounds.
		DontDestroyOnLoad (gameObject);
		music = RoundMusicHandler.GetInstance ().GetComponent<RoundMusicHandler> ();
		CamBehaviour = GameObject.Find ("Main Camera").GetComponent<CameraBehaviour> ();
		
	}

	private float nextCheck = -1;

	void Start()
	{
		nextCheck = Time.time;
		joysticks = Input.GetJoystickNames ().Length;
	}
	
	void Update (){
		CheckJoysticks();
	}
	
	private void CheckJoysticks()
	{
		// Runs at most once per second, because nextCheck moves one second ahead on each check.
		if (Time.time >= nextCheck) {
			nextCheck = Time.time +1f;
			if(Input.GetJoystickNames().Length < joysticks)
			{
				showConnectionMenu = true;
				// joystickConnected is set once and not cleared in this class, so the pause menu
				// opens on the first drop only.
				if(!joystickConnected)
				{
					joystickConnected = true;
					GameObject.Find("Main Camera").GetComponent<NewMenu>().ActivatePauseMenu();
				}
			}
			else
			{
				showConnectionMenu = false;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.skin = GameObject.Find("Main Camera").GetComponent<ReplayMenu>().mySkin;
		if(showConnectionMenu)
		{
			// Bottom-centred overlay: on a 1280-wide screen x is 640-145 = 495, and y sits 150
			// above the bottom, so the box ends at the screen edge.
			GUI.DrawTexture(new Rect(Screen.width/2-145, Screen.height-150, 280, 150),ConnectionMenuBackground,ScaleMode.ScaleToFit,true,0);
		}
	}

	public void Playerwon(GameObject winner)
	{
		CamBehaviour = GameObject.Find ("Main Camera").GetComponent<CameraBehaviour> ();
		if (winner.tag == "Player 1")
		{
			P1Score++;
			// The delay is the winner's win animation plus the loser's death animation less 0.1 s,
			// e.g. 2.0 + 1.5 - 0.1 = 3.4 s.
			deathAndWinTime = GameObject.Find ("Player 1").GetComponent<Animations> ().animWin.length + GameObject.Find ("Player 2").GetComponent<Animations> ().animDeath.length - 0.1f;
			StartCoroutine(waitTime(deathAndWinTime));
			// Fewer than two wins shows the round winner; the second win starts the winning camera
			// cutscene instead.
			if(P1Score < 2)
			{
				GameObject.Find("CameraText").GetComponent<CameraTextScript>().ShowWinner("Lastermann");
			}
			else
			{
				GameObject.Find("CameraText").GetComponent<CameraTextScript>().showWinnerIndicator();
				GameObject.Find("Player 1").GetComponent<CombatBehaviour>().setWinningCamPath();
				CamBehaviour.cutscene = true;
			}
		}
		else
		{
			P2Score++;
			deathAndWinTime = GameObject.Find ("Player 2").GetComponent<Animations> ().animWin.length + GameObject.Find ("Player 1").GetComponent<Animations> ().animDeath.length - 0.1f;
			StartCoroutine(waitTime(deathAndWinTime));
			if(P2Score < 2)
			{
				GameObject.Find("CameraText").GetComponent<CameraTextScript>().ShowWinner("Officer Dude");
			}
			else
			{
				GameObject.Find("CameraText").GetComponent<CameraTextScript>().showWinnerIndicator();
				GameObject.Find("Player 2").GetComponent<CombatBehaviour>().setWinningCamPath();
				CamBehaviour.cutscene = true;
			}
		}
	}
	
	public void RoundEnds(GameObject P1, GameObject P2)
	{
		P1.GetComponent<PlayerBehaviour> ().enabled = false;
		P1.GetComponent<CombatBehaviour> ().enabled = false;
		P2.GetComponent<PlayerBehaviour> ().enabled = false;
		P2.GetComponent<CombatBehaviour> ().enabled = false;
	}
	public void StoreUltra(float P1, float P2){
		P1Ultra = P1;
		P2Ultra = P2;
	}
	IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// A score of 2 ends the match; any lower score reloads the current scene for the next
		// round.
		if (P1Score == 2 || P2Score == 2)
		{
			GameObject.Find("Main Camera").GetComponent<ReplayMenu>().menuActive = true;
			Reset ();
		}
		else
		{
			StartCoroutine(loadLevel(Application.loadedLevelName));
			Debug.Log ("load successfull");
		}
	}
	
	IEnumerator loadLevel(string stageName) {
		AsyncOperation async = Application.LoadLevelAsync(stageName);
		yield return async;
	}

	private void DebugTimelapse()
	{
		if(Time.timeScale == 1)
		{
			Time.timeScale = slowMoTime;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	public void TimeLapse()
	{
		Time.timeScale = 0.3f;
	}
	public void Reset()
	{
		P1Ultra = 0f;
		P2Ultra =0f;
		P1Score = 0;
		P2Score = 0;
		music.ResetSound ();
		GameObject.Find ("Player 1").GetComponent<State> ().ultra = 0f;
		GameObject.Find ("Player 2").GetComponent<State> ().ultra = 0f;
	}
	
}
