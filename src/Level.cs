/*
 * Spawns and wires up the two fighters when the scene loads. Awake takes the prefabs from
 * LevelSetup when it holds a player 1 prefab, with player 1 human and player 2 an AI unless
 * multiplayer; otherwise it uses the inspector fields. init places both fighters at the
 * Player1Position and Player2Position markers, tags them and links each as the other's enemy. It
 * also sets player 1's inverse flag, clears ultra, adds controllers and attaches the health bars
 * 0.2 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level : MonoBehaviour {

    public GameObject player1Character;
    public GameObject player2Character;
    
    private Transform orientation_p1;
    private Transform orientation_p2;

    public bool player1AI;
    public bool player2AI;
    
    private GameObject p1;
    private GameObject p2;
    
    void Awake()
    {
        if (LevelSetup.p1_prefab != null)
        {
            // A single-player setup passes player2AI as true, and a multiplayer one passes false.
            init(LevelSetup.p1_prefab, LevelSetup.p2_prefab, false, !LevelSetup.m_multiplayer);
        }
        else 
        {
            init(player1Character, player2Character, player1AI, player2AI);   
        }
    }
    
    public void init(GameObject player1Character, GameObject player2Character, bool player1AI, bool player2AI)
    {
        this.player1Character = player1Character;
        this.player2Character = player2Character;
        orientation_p1 = GameObject.Find("Player1Position").transform;
        orientation_p2 = GameObject.Find("Player2Position").transform;
        
        p1 = Instantiate(player1Character, 
                         orientation_p1.position, 
                         orientation_p1.rotation) as GameObject;
                         
        p2 = Instantiate(player2Character, 
                         orientation_p2.position, 
                         orientation_p2.rotation) as GameObject;

        // The tags also decide which score each health bar follows and prefix every input name an
        // AIController uses.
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

        p1.GetComponent<State>().ultra = 0f;
        p2.GetComponent<State>().ultra = 0f;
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
        
        StartCoroutine(delayedAttach());


    }

    IEnumerator delayedAttach()
    {
        // attachTo runs only after this wait, and until then each health bar's refresh returns at
        // once.
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("HealthBarP1").GetComponent<HealthBar>().attachTo(p1);
        GameObject.Find("HealthBarP2").GetComponent<HealthBar>().attachTo(p2);
        
    }
        
    GameObject instantiate(GameObject prefab)
    {
        // Parents a new instance to the MainCamera-tagged object at its local origin with no
        // rotation.
        GameObject P = Instantiate(prefab) as GameObject;
        P.transform.parent = GameObject.FindWithTag("MainCamera").transform;
        P.transform.localPosition = Vector3.zero;
        P.transform.localRotation = Quaternion.identity;
        return P;
    }
}
