/*
 * Runs the in-game pause menu. LateUpdate opens or closes it on the Menu button, Escape or the
 * OUYA menu button, unless the replay menu is active, and closes it on heavy-attack or MenuBack.
 * PauseGame pauses the audio, mutes SoundStuff and turns on the blur while the menu is open. While
 * the menu is open, Update handles the three buttons: Restart fades out and reloads the current
 * level, Controls toggles the overlay, and MainMenu resets and destroys the game controller and
 * then loads ConfigurableStage. loadLevel waits for the load, restarts the round music and resets
 * the new scene's controller.
 */
using UnityEngine;
using System.Collections;

public class NewMenu : MonoBehaviour 
{
	/*This script handles the escape menu during play. */
	
	public GUISkin mySkin;
	private JoystickButtonMenu mainMenu;
	private JoystickButtonMenu optionMenu;
	public bool menu;
	public bool Controlls;
	private BlurEffect pauseFilter;
	public bool Sound=true;
	public Texture MenuBackground;
	public Texture Controllstexture;
	public GameObject SoundStuff;
	
	private ReplayMenu replayMenu;
	private GameControllerScript gameController;
	
	void Start()
	{
		pauseFilter = Camera.main.gameObject.GetComponent<BlurEffect>();
		replayMenu = Camera.main.gameObject.GetComponent<ReplayMenu>();
		// The blur stays off until PauseGame turns it on together with the menu.
		pauseFilter.enabled = false;
	
		myRects[0] = new Rect(70 , buttonsize-120, 200, 45);
		myRects[1] = new Rect(70 , buttonsize+buttondistance-120, 200, 45);
		// With the defaults the rows sit at 80, 140 and 195, so the third button is only 55 pixels
		// below the second.
		myRects[2] = new Rect(70 , buttonsize+buttondistance-65, 200, 45);

		mainMenuLabels[0] = "Restart";
		mainMenuLabels[1] = "Controls";
		mainMenuLabels[2] = "MainMenu";

		mainMenu = new JoystickButtonMenu(3, myRects, mainMenuLabels, "MenuSelect", JoystickButtonMenu.JoyAxis.Vertical);
	}
	
	public float delayBetweenFocusChanges = 0.5f;
	
	private Rect[] myRects = new Rect[3];
	private string[] mainMenuLabels = new string[3];
	
	public int buttonsize=200;
	public int buttondistance=60;
	private int currentlyPressedButton = -1;
	
	public float[] RectPosY = new float[5];
	
	
	void OnGUI()
	{
		//Update skin
		GUI.skin=mySkin;
		
		if(menu)
		{
			GUI.BeginGroup(new Rect(Screen.width/2-182,(Screen.height-300)/2-50,464,400),MenuBackground);
			mainMenu.DisplayButtons();
			GUI.EndGroup();
		if(Controlls)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Controllstexture,ScaleMode.ScaleToFit,true,0);
		}
		}
		
		
	}
	/// <summary>
	/// While this is true, none of the three menu inputs can toggle the menu. Escape sets it and a
	/// back-button close clears it two seconds later, so after Escape opens the menu only the back
	/// inputs close it.
	/// </summary>
	bool escapeHack = false;
	void LateUpdate()
	{
		//menuschalter
		if (Input.GetButtonDown("Menu") || Input.GetKeyUp("escape") || SuperInputMapper.GetButtonDown(OuyaSDK.KeyEnum.BUTTON_MENU))
		{
			if(!replayMenu.menuActive && !escapeHack) {
				if(Input.GetKeyUp("escape")) {
					Debug.Log("Esc Registered");
					escapeHack = true;
				}
				ActivatePauseMenu();
			}
		}
		//back button
		if(menu) {
			if (Input.GetButtonDown("Player 1 HeavyAttack") || Input.GetButtonDown("Player 2 HeavyAttack") || Input.GetButtonDown ("MenuBack"))
			{
				menu=false;
				PauseGame();
				gameController.joystickConnected = false;
				StartCoroutine(resetEscHack(2f));
			}
		}
	}
	
	
	public void ActivatePauseMenu()
	{
		// The controller and music are looked up on every toggle, so GameStateStuff and RoundMusic
		// must exist the first time the menu opens; Update and loadLevel depend on these
		// references.
		gameController = GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>();
		music = GameObject.Find ("RoundMusic").GetComponent<RoundMusicHandler>();
		menu =!menu;
		PauseGame();
	}
	
	IEnumerator resetEscHack (float seconds) {
		yield return new WaitForSeconds (seconds);
		escapeHack = false;
	}
	
	RoundMusicHandler music;
	
	
	IEnumerator loadLevel (string stageName)
	{
		AsyncOperation async = Application.LoadLevelAsync(stageName);
		CameraFade.StartAlphaFade(Color.black, true, 1, 8);
		yield return async;
		music.ResetSound();
		music.StartSound();
		// This runs only after the load completes, so the controller found here belongs to the new
		// scene.
		gameController = GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>();
		gameController.Reset();
	}
	
	
	void Update()
	{
		if(mainMenu.enabled && menu)
		{
			if(mainMenu.CheckJoystickAxis())
			{
				Invoke ("Delay",delayBetweenFocusChanges);
			}
			
			currentlyPressedButton = mainMenu.CheckJoystickButton();
			
			if(Controlls)
			{
				if(Input.GetButtonDown("Player 1 HeavyAttack") || Input.GetButtonDown("Player 2 HeavyAttack")  || Input.GetButtonDown ("MenuBack"))
				{
					// A back input is turned into the Controls index so it toggles the overlay
					// off; LateUpdate sees the same input in that frame and also closes the menu.
					currentlyPressedButton = 1;
				}
			}
			
			switch(currentlyPressedButton)
			{
			case 0:
				// The reload starts only from the fade's completion callback, after the
				// half-second fade-out.
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0, () => { StartCoroutine(loadLevel(Application.loadedLevelName)); });
				gameController.joystickConnected = false;
				gameController.showConnectionMenu = false;
				break;
				
			case 1:
				if(!Controlls)
				{
					Controlls=true;
				}
				else
				{
					Controlls=false;
				}
				break;
					
			case 2:
				
				gameController = GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>();
				gameController.Reset();
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0, () => { StartCoroutine(loadLevel("ConfigurableStage")); });
				// The current controller is destroyed before the fade ends; loadLevel looks up a
				// new one once the next scene has loaded.
				Destroy(gameController.gameObject);
				break;
			}
		}
	}
	void PauseGame()
	{
		if(menu)
		{
			AudioListener.pause =true;
			pauseFilter.enabled = true;
			SoundStuff = GameObject.Find("SoundStuff");
			// SoundStuff is only assigned here while pausing, so the unpause branch relies on an
			// earlier pause having set it.
			SoundStuff.GetComponent<AudioManager>().audio.volume= 0;
		}
		else if(Sound)
		{
			AudioListener.pause =false;
			SoundStuff.GetComponent<AudioManager>().audio.volume= 1;
			
		}
		
		Controlls=false;
		
		// The blur always follows the menu flag, whichever branch ran.
		pauseFilter.enabled = menu;
	}
	
	void Delay()
	{
		mainMenu.isCheckingJoy=false;
	}

	void OnDestroy()
	{
		// Global audio is unpaused so that destroying this object while the menu is open doesn't
		// leave the pause in effect.
		AudioListener.pause = false;
	}
}
