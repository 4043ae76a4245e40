/*
 * Spawns both characters in Awake at the Player1Position and Player2Position markers, tags and
 * names them "Player 1" and "Player 2", and sets player 1's inverse flag. It then links each
 * character as the other's enemy on PlayerBehaviour and CombatBehaviour, and attaches a
 * HumanController or SimpleAI to each according to the inspector flags.
 */
using UnityEngine;

public class CharacterTest : MonoBehaviour {

    public GameObject player1Character;
    public GameObject player2Character;
    
    private Transform orientation_p1;
    private Transform orientation_p2;
    
    public bool player1AI;
    public bool player2AI;

    void Awake()
    {
        orientation_p1 = GameObject.Find("Player1Position").transform;
        orientation_p2 = GameObject.Find("Player2Position").transform;
        
        GameObject p1 = Instantiate(player1Character, orientation_p1.position, orientation_p1.rotation) as GameObject;
        GameObject p2 = Instantiate(player2Character, orientation_p2.position, orientation_p2.rotation) as GameObject;

        // The tag also prefixes every input name an AIController uses.
        p1.tag = "Player 1";
        p2.tag = "Player 2";
        p1.name = "Player 1";
        p2.name = "Player 2";
        p1.GetComponent<State>().inverse = true;
        p2.GetComponent<State>().inverse = false;
        p1.GetComponent<PlayerBehaviour>().Enemy = p2;
        p2.GetComponent<PlayerBehaviour>().Enemy = p1;
		p1.GetComponent<PlayerBehaviour>().Player2 = false;
		p2.GetComponent<PlayerBehaviour>().Player2 = true;
        p1.GetComponent<CombatBehaviour>().Enemy = p2;
        p2.GetComponent<CombatBehaviour>().Enemy = p1;
        p1.GetComponent<PlayerBehaviour>().Pother = p2.transform;
        p2.GetComponent<PlayerBehaviour>().Pother = p1.transform;     
        // Controllers are added after the enemy links because SimpleAI's Start reads
        // CombatBehaviour.Enemy.
        if (!player1AI)
        {
            p1.AddComponent<HumanController>();
        }
        else
        {
            p1.AddComponent<SimpleAI>();

        }
        if (!player2AI)
        {   
            p2.AddComponent<HumanController>();
        }
        else
        {
            p2.AddComponent<SimpleAI>();

        }

    }


}
