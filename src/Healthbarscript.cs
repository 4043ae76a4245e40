using UnityEngine;

/// <summary>
/// Draws both bars with IMGUI every frame. Player 1's bar drains to the left and player 2's
/// mirrored bar drains to the right.
/// </summary>
public class Healthbarscript : MonoBehaviour {
	public string P1Name = "Lasterman";
	public string P2Name = "Slendercop";
	
	public Texture P1FGTexture;
	public Texture P1BGTexture;
	public Texture P1BarFrame;
	public Texture P1Ultra1;
	public Texture P1Ultra2;
	public Texture P1win;

	public float globalXAdjust = 0f;
	public float HealthAdjustY;
	public float HealthAdjustX;
	public float HealthAdjustY2;
	public float HealthAdjustX2;
	public float AdjustX2;
	public float UltraAdjust;
	public float WinAdjust;
	public float lengthModifier = 0.4f;
	public float lengthModifierFrame = 0.4f;
	
	public Texture P2FGTexture;
	public Texture P2BGTexture;
	public Texture P2BarFrame;
	public Texture P2Ultra1;
	public Texture P2Ultra2;
	public Texture P2win;
	
	public GameObject Player1;
	public GameObject Player2;
	public GUIStyle Invisible;

	private float maxlenght;

	void Start()
	{
		Player1 = GameObject.FindGameObjectWithTag("Player 1");
		Player2 = GameObject.FindGameObjectWithTag("Player 2");
		// Player 2's starting health scales both bars, so both fighters are taken to start with
		// the same health.
		maxlenght = Player2.GetComponent<State>().health;
	}

	
	void OnGUI() {
		//P1:
			
			GUI.BeginGroup(new Rect(20f+globalXAdjust, 20, 782, 201), Invisible); //This only matters for the starting place of the healthbar. 
			//The + is needed to compensate the items after the beginning of the group, in order for them to be able to have values starting at 0. 
			GUI.Box(new Rect(HealthAdjustX, HealthAdjustY, 575*lengthModifier, 52), P1BGTexture, Invisible);
			// Scores are read from "GameStateStuff" every frame, so that object must exist before
			// this draws.
			if (GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score > 0)
			{
				GUI.Box (new Rect(HealthAdjustX,12f+WinAdjust,36*lengthModifier,23),P1win, Invisible);
			}
			if (GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score > 1)
			{
				GUI.Box (new Rect(HealthAdjustX+52f*lengthModifier,12f+WinAdjust,36*lengthModifier,23),P1win,Invisible);
			}
			// The group clips its contents, so its width sets the visible part of the full bar.
			// E.g. health 50 of 100 at modifier 0.4 gives 575/100*50*0.4 = 115 of 230 px.
			GUI.BeginGroup(new Rect(HealthAdjustX, HealthAdjustY, (575.0f/maxlenght)*Player1.GetComponent<State>().health*lengthModifier, 52), Invisible); //Hier wird die Laenge des Healthbars bestimmt.
			GUI.Box(new Rect(0, 0, 575*lengthModifier, 52), P1FGTexture, Invisible); //Vollstaendige Healthbar. Der Balken wird nach Links (=-) ausgeblendet durch margin left adjustments. 
			GUI.EndGroup();
			GUI.Box (new Rect(0, 0, 782*lengthModifierFrame, 201), P1BarFrame, Invisible);
			// The first marker shows at half ultra, and the second is drawn over it once ultra is
			// full.
			if (Player1.GetComponent<State>().ultra >= Player1.GetComponent<State>().maxUltra/2.0f)
			{
				GUI.Box(new Rect(0, 0, 204*lengthModifier, 201), P1Ultra1, Invisible);
				if (Player1.GetComponent<State>().ultra >= Player1.GetComponent<State>().maxUltra)
				{
					GUI.Box(new Rect(0,0, 209*lengthModifier, 201), P1Ultra2, Invisible);
				}
			}
		
		GUI.EndGroup();
		
		//P2
			GUI.BeginGroup(new Rect(Screen.width - 682.0f, 20, 782.0f, 201.0f), Invisible); //This only matters for the starting place of the healthbar.
			//The - is needed to compensate the items after the beginning of the group, in order for them to be able to have values starting at 0. 
			GUI.Box(new Rect(HealthAdjustX2, HealthAdjustY2, 575f*lengthModifier, 52f), P2BGTexture, Invisible);
			if (GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P2Score > 0)
			{
				GUI.Box (new Rect(HealthAdjustX2+535f*lengthModifier,12f+WinAdjust,36*lengthModifier,23),P2win, Invisible);
			}
			if (GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P2Score > 1)
			{
				GUI.Box (new Rect(HealthAdjustX2+482f*lengthModifier,12f+WinAdjust,36*lengthModifier,23),P2win,Invisible);
			}
			// As health drops, the group moves right and narrows by the same amount. E.g. 50 of
			// 100 at 0.4 gives x offset (575-287.5)*0.4 = 115 and width 115.
			GUI.BeginGroup(new Rect((575f-(575f*(Player2.GetComponent<State>().health/maxlenght)))*lengthModifier + HealthAdjustX2, HealthAdjustY2, 575f * (Player2.GetComponent<State>().health/maxlenght)*lengthModifier, 52f), Invisible);
			//Hier wird die Laenge des Healthbars bestimmt.
			GUI.Box(new Rect(-(575f-(575f*(Player2.GetComponent<State>().health/maxlenght)))*lengthModifier, 0, 575*lengthModifier, 50), P2FGTexture, Invisible); //Vollstaendige Healthbar. Der Balken wird nach Rechts (=+) ausgeblendet bzw margin left adjustments vorgenommen. 
			GUI.EndGroup();
			GUI.Box (new Rect (0f+AdjustX2, 1, 782f*lengthModifierFrame, 201), P2BarFrame, Invisible);
			if (Player2.GetComponent<State>().ultra >= Player2.GetComponent<State>().maxUltra/2.0f)
			{
				GUI.Box(new Rect(458.0f+UltraAdjust, 0, 204*lengthModifier, 275 * lengthModifier), P2Ultra1, Invisible);
				if (Player2.GetComponent<State>().ultra >= Player2.GetComponent<State>().maxUltra)
				{
					GUI.Box(new Rect(458.0f+UltraAdjust, 0, 204*lengthModifier, 275 * lengthModifier), P2Ultra2, Invisible);
				}
			}

		GUI.EndGroup();
	}

	/// <summary>
	/// Hand-tuned layout presets. Each one overwrites every offset and scale field at once.
	/// </summary>
	public void FullScreenRes()
	{
		globalXAdjust = 0f;
		HealthAdjustY = 34f;
		HealthAdjustX = 130f;
		HealthAdjustY2 = 34f;
		HealthAdjustX2 = 189f;
		AdjustX2 = 190f;
		UltraAdjust = 75f;
		WinAdjust = 0f;
		lengthModifier = 0.62f;
		lengthModifierFrame = 0.6f;
	}

	public void WindowScreenRes()
	{
		globalXAdjust = 26f;
		HealthAdjustY = 22.52f;
		HealthAdjustX = 76.5f;
		HealthAdjustY2 = 22.52f;
		HealthAdjustX2 = 327.5f;
		AdjustX2 = 325.8f;
		UltraAdjust = 97.1f;
		WinAdjust = -3f;
		lengthModifier = 0.41f;
		lengthModifierFrame = 0.4f;
	}

	
}
