/*
 * Draws both players' ultra meters with immediate-mode GUI and changes the meters held in each
 * fighter's State. Start finds the objects "Player 1" and "Player 2" by name, caches their State
 * and takes maxUltra from player 1 for both bars. Each foreground texture is full width and is
 * clipped by a group whose width follows the meter, so player 1 fills from the left and player 2
 * from the right.
 */
using UnityEngine;

public class UltraBar : MonoBehaviour {
    public Texture P1FGTexture;
    public Texture P1BGTexture;
    public Texture P2FGTexture;
    public Texture P2BGTexture;
    public Texture P1Frame;
    public Texture P2Frame;
    private float maxUltra;
    public float HealthAdjustY;
    public float HealthAdjustX;
    public float HealthAdjustY2;
    public float HealthAdjustX2;
    public float lengthModifier = 1;
    public GameObject Player1;
    public GameObject Player2;
    public GUIStyle Invisible;

    private State state1;
    private State state2;
    void Start () {
        Player1 = GameObject.Find("Player 1");
        Player2 = GameObject.Find("Player 2");

        state1 = Player1.GetComponent<State>();
        state2 = Player2.GetComponent<State>();

        maxUltra = state1.maxUltra;
    }
    void Update () {

    }
    void OnGUI()
    {
        GUI.BeginGroup(new Rect(HealthAdjustX, HealthAdjustY, 534 * lengthModifier, 159), Invisible);

        //Background
        GUI.Box(new Rect(0 , 0, 534 * lengthModifier, 22), P1BGTexture, Invisible);

        //Foreground
        GUI.BeginGroup(new Rect(0, 0, 534 / maxUltra * (Player1.GetComponent<State>().ultra) * lengthModifier, 22), Invisible);
        // The enclosing group's width is 534 / maxUltra * ultra * lengthModifier, so at ultra 130
        // of 260 with modifier 1 only the left 267 of 534 pixels show.
        GUI.Box(new Rect(0, 0, 534 * lengthModifier, 22), P1FGTexture, Invisible);
        GUI.EndGroup();


        //FRAME
        GUI.Box(new Rect(0 , 0, 534 * lengthModifier, 22), P1Frame, Invisible);

        GUI.EndGroup();

        GUI.BeginGroup(new Rect(Screen.width - 662, 0, 534 + 20 * lengthModifier, 159), Invisible);
        // Background
        GUI.Box(new Rect(HealthAdjustX2, HealthAdjustY2, 534 * lengthModifier, 22), P2BGTexture, Invisible);


        // Foreground
        GUI.BeginGroup(new Rect((534 - (Player2.GetComponent<State>().ultra / maxUltra * 534)) * lengthModifier + HealthAdjustX2, HealthAdjustY2, 534, 22), Invisible);
        // The group starts at (534 − ultra/maxUltra·534)·lengthModifier + HealthAdjustX2 and this
        // box is shifted back by the same amount, so the texture lines up with the background and
        // only its right part shows; at ultra 130 of 260 with modifier 1 the shift is 267.
        GUI.Box(new Rect((-(534 - (Player2.GetComponent<State>().ultra / maxUltra * 534)) * lengthModifier), 0, 534 * lengthModifier, 22), P2FGTexture, Invisible);
        GUI.EndGroup();



        GUI.Box(new Rect(HealthAdjustX2, HealthAdjustY2, 534 * lengthModifier, 22), P2Frame, Invisible);
        GUI.EndGroup();
    }

    /// <summary>
    /// Adds only while the target meter is below its max, then caps both meters, so 250 plus 20
    /// with max 260 first reaches 270 and is cut to 260. Any other tag changes neither meter except
    /// through the caps.
    /// </summary>
    public void IncreaseUltra(float number, string tag)
    {
        if (tag == "Player 1" && state1.ultra < state1.maxUltra)
        {
            state1.ultra += number;
        }
        else if (tag == "Player 2" && state2.ultra < state2.maxUltra)
        {
            state2.ultra += number;
        }

        if (state1.ultra > state1.maxUltra)
        {
            state1.ultra = state1.maxUltra;
        }

        if (state2.ultra > state2.maxUltra)
        {
            state2.ultra = state2.maxUltra;
        }
    }

    public void DecreaseUltra(float number, string tag)
    {
        if (tag == "Player 1")
        {
            Player1.GetComponent<State>().ultra -= number;
        }
        else if (tag == "Player 2")
        {
            Player2.GetComponent<State>().ultra -= number;
        }
    }

    public void FullScreenRes()
    {
        // Each preset sets the bar scale and both bars' offsets, which OnGUI picks up on its next
        // call.
        lengthModifier = 0.62f;
        HealthAdjustY = 95;
        HealthAdjustX = 135;
        HealthAdjustY2 = 95;
        HealthAdjustX2 = 193;
    }

    public void WindowScreenRes()
    {
        lengthModifier = 0.415f;
        HealthAdjustY = 70;
        HealthAdjustX = 95.9f;
        HealthAdjustY2 = 70;
        HealthAdjustX2 = 323.3f;
    }
}
