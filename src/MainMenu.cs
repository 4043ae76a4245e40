/*
 * Draws and drives the start menu with two JoystickButtonMenu instances that share one set of
 * three rectangles: a main menu (Start, Controls, Exit) and a level menu (two stages and Back).
 * The frontmenu and levelselection flags choose which one OnGUI draws and Update reads. Each frame
 * Update polls the active menu's axis and button, then a switch acts on the pressed index. An axis
 * move schedules Delay, which resets isCheckingJoy on both menus after delayBetweenFocusChanges
 * seconds.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	/*This script handles the main Menu. */
	
	public GUISkin mySkin;
	private JoystickButtonMenu mainMenu;
	private JoystickButtonMenu levelmenu;

	public bool Controlls;
	public bool levelselection;
	public Texture Controllstexture;

	public bool Credits;
	
	
	private Rect[] myRects = new Rect[3];
	private string[] mainMenuLabels = new string[3];
	private string[] levelMenuLabels = new string[3];
	public bool frontmenu=true;
	
	public int buttonsize=200;
	public int buttondistance=60;
	private int currentlyPressedButton = -1;
	
	public float delayBetweenFocusChanges = 0.5f;
	public float[] RectPosY = new float[3];
	
	void Start()
	{
		
		// The time scale is set back to 1 so that scaled-time delays such as the Invoke of Delay
		// run at normal speed.
		Time.timeScale=1f;
		
		// The Y positions use integer arithmetic; on a 1080-pixel-high screen with the defaults,
		// (1080-700)/2 = 190, giving rows at 400, 460 and 520.
		RectPosY[0]=(Screen.height-700)/2+buttonsize+10;
		RectPosY[1]=(Screen.height-700)/2+buttonsize+buttondistance+10;
		RectPosY[2]=(Screen.height-700)/2+buttonsize+buttondistance*2+10;
		
		// Widths are fixed at 200 pixels; buttonsize only shifts the rows vertically.
		myRects[0] = new Rect(Screen.width / 2 - 100, RectPosY[0], 200, 40);
		myRects[1] = new Rect(Screen.width / 2 - 100, RectPosY[1], 200, 40);
		myRects[2] = new Rect(Screen.width / 2 - 100, RectPosY[2], 200, 40);
		
		mainMenuLabels[0] = "Start";
		mainMenuLabels[1] = "Controls";
		mainMenuLabels[2] = "Exit";
		levelMenuLabels [0] = "Diner";
		levelMenuLabels [1] = "Trailerpark";
		levelMenuLabels [2] = "Back";
		
		// Both menus draw at the same positions, which works because only one of them is drawn at
		// a time.
		mainMenu = new JoystickButtonMenu(myRects.Length, myRects, mainMenuLabels, "MenuSelect", JoystickButtonMenu.JoyAxis.Vertical);
		
		levelmenu = new JoystickButtonMenu(3, myRects, levelMenuLabels, "MenuSelect", JoystickButtonMenu.JoyAxis.Vertical);
		
	
	}
	
	
	
	void OnGUI()
	{
		//Update skin
		GUI.skin=mySkin;
		
		//draw Menu
		if(frontmenu)
		{
			mainMenu.DisplayButtons();
		}
		else if(levelselection) {
			levelmenu.DisplayButtons ();
		}
		
		//show controlls-menu
		if(Controlls)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-1022/2,(Screen.height-600)/2,1022,438),Controllstexture,ScaleMode.ScaleToFit,true,0);
		}
	}
	
	
	/// <summary>
	/// Handle Joystick and gui buttons
	/// </summary>
	void Update()
	{
		if(frontmenu ) {
			if(mainMenu.CheckJoystickAxis())
			{
				Invoke ("Delay",delayBetweenFocusChanges);
			}
			// Any value other than 0, 1 or 2 matches no case in either switch, so nothing happens
			// that frame.
			currentlyPressedButton = mainMenu.CheckJoystickButton();
			FrontMenuInput ();
		} else if (levelselection) {
			if(levelmenu.CheckJoystickAxis())
			{
				Invoke ("Delay",delayBetweenFocusChanges);
			}
			currentlyPressedButton = levelmenu.CheckJoystickButton();
			LevelSelectionInput();
		}
		
	}
	
	void FrontMenuInput()
	{
		switch(currentlyPressedButton)
		{
		case 0:
			levelselection =true;
			frontmenu=false;
			// The level menu's focus is reset so it always opens on its first item.
			levelmenu.currentFocus = 0;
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
			Application.Quit ();
			break;
		}
	}

	void LevelSelectionInput ()
	{
		switch(currentlyPressedButton)
		{
		case 0:
			levelselection=false;
			// Clearing both flags stops menu drawing and input while the stage loads.
			frontmenu=false;
			Application.LoadLevel("Dinerstage_PC");
			break;
			
		case 1:
			levelselection =false;
			frontmenu=false;
			Application.LoadLevel("Trailerstage_PC");
			break;
			
		case 2: 
			levelselection =false;
			frontmenu = true;
			mainMenu.currentFocus = 0;
			break;
		}
	}
	
	
	void Delay()
	{
		// Both menus are reset because Delay can't tell which menu scheduled it.
		mainMenu.isCheckingJoy=false;
		levelmenu.isCheckingJoy = false;
	}
	
}
