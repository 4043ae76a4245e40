/*
 * Post-match menu. While menuActive is set it draws a background near the bottom of the screen.
 * Heavy attack, MenuBack or Escape loads "ConfigurableStage", and block or Menu reloads the
 * current level. Start gives the connection menu texture to the game controller and turns off the
 * camera blur.
 */
using UnityEngine;
using System.Collections;

public class ReplayMenu : MonoBehaviour 
{
	public GUISkin mySkin;
	public bool menuActive = false;
	private BlurEffect pauseFilter;
	public Texture MenuBackground;
	public Texture ConnectionMenu;

	public GameObject SoundStuff;
	
	private GameControllerScript gameController;

	void Start() {
		gameController = GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>();
		gameController.ConnectionMenuBackground = ConnectionMenu;
		
		pauseFilter = Camera.main.GetComponent<BlurEffect>();
		pauseFilter.enabled = false;
	}
	
	void OnGUI()
	{
		GUI.skin = mySkin;

		if(menuActive)
		{
			// A 280×185 rectangle centred horizontally, 250 px above the bottom edge.
			GUI.DrawTexture(new Rect(Screen.width/2 - 140, Screen.height - 250, 280, 185), MenuBackground, ScaleMode.ScaleToFit,true,0);
		}
	}
	
	/// <summary>
	/// Fades to black over 0.2 s, fades back in after a 0.2 s delay, loads the scene asynchronously
	/// and resets the game controller once loading completes.
	/// </summary>
	IEnumerator loadLevel(string stageName)
	{
		CameraFade.StartAlphaFade(Color.black, false, 0.2f,0.0f);
		CameraFade.StartAlphaFade(Color.black, true, 0.2f,0.2f);
		AsyncOperation async = Application.LoadLevelAsync(stageName);
		yield return async;
		gameController.Reset();
	}

	void LateUpdate () 
	{
		if(menuActive)
		{
			if(menuActive ){
				if(Input.GetButtonDown("Player 1 HeavyAttack") || Input.GetButtonDown("Player 2 HeavyAttack") || Input.GetButtonDown("MenuBack") || Input.GetKeyUp(KeyCode.Escape))
				{
					// menuActive is cleared before the load starts, so a single press starts only
					// one load. Reset runs right away here and again when loadLevel finishes.
					menuActive = false;
					StartCoroutine(loadLevel("ConfigurableStage"));
					gameController.Reset();
					
					Debug.Log("Load MainMenu (PC)");
				}
			}
			
			if(menuActive)
			{
				if(Input.GetButtonDown("Player 1 Block") || Input.GetButtonDown("Player 2 Block") || Input.GetButtonDown("Menu")){
					menuActive = false;
					
					StartCoroutine(loadLevel(Application.loadedLevelName));
					
					Debug.Log("Reload Level");
				}
			}
		}
	}
}
