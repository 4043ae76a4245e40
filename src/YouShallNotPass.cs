/*
 * Acts as a trigger wall that stops a fighter from moving through it while still letting them move
 * away. When the "Hitbox" child of a "Player 1" or "Player 2" root enters, the trigger records
 * that root's position and turns off its push-back. Each frame while the player is inside, Update
 * turns off dash-back and CheckForInput snaps x back whenever the stick points further in. On exit
 * push-back returns, and the next Update restores dash-back and releases the player.
 */
using UnityEngine;

public class YouShallNotPass : MonoBehaviour {

	private bool active;

	private Vector3 pos;

	private GameObject player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (active && player != null) 
		{
            player.GetComponent<PlayerBehaviour>().dashBackPossible = false;
			CheckForInput ();
		}
        else if (player != null)
        {
            player.GetComponent<PlayerBehaviour>().dashBackPossible = true;
            player = null;
        }

	
	}

	void OnTriggerEnter(Collider other)
	{
		// The child name and root name are joined, so a collider named "Hitbox" under a root named
		// "Player 1" gives "HitboxPlayer 1".
		if (other.transform.name + other.transform.root.name == "HitboxPlayer 1" || other.transform.name + other.transform.root.name == "HitboxPlayer 2") 
		{
			active = true;

			Debug.Log ("other.Pos: " + other.transform.position);
			
			pos = other.transform.root.position;

            // If a second player enters, it takes over the pin, so the player held before first
            // gets dash-back back.
            if (player != null) player.GetComponent<PlayerBehaviour>().dashBackPossible = true;
            player = other.transform.root.gameObject;

            other.transform.root.GetComponent<CombatBehaviour>().pushBackPossible = false;
        }
	}

	void OnTriggerStay(Collider other)
	{
		// A hitbox still inside after the player was released is pinned where it is now.
		if (player == null && (other.transform.name + other.transform.root.name == "HitboxPlayer 1" || other.transform.name + other.transform.root.name == "HitboxPlayer 2")) 
		{
			active = true;
			pos = other.transform.root.position;
			player = other.transform.root.gameObject;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.transform.name + other.transform.root.name == "HitboxPlayer 1" || other.transform.name + other.transform.root.name == "HitboxPlayer 2") 
		{
			active = false;
            other.transform.root.GetComponent<CombatBehaviour>().pushBackPossible = true;
        }
    }

	void CheckForInput()
	{


		if (player.transform.name == "Player 1") {
			if (player.GetComponent<State> ().inverse && Input.GetAxis (player.GetComponent<PlayerBehaviour> ().InputHorizontal) < 0) 
			{
				// Only x returns to the recorded spot; y and z keep their current values, so
				// jumping and other vertical movement still work.
				player.transform.root.position = new Vector3 (pos.x, player.transform.root.position.y, player.transform.root.position.z);

			} else if (!player.GetComponent<State> ().inverse && Input.GetAxis (player.GetComponent<PlayerBehaviour> ().InputHorizontal) > 0)
			{
				player.transform.root.position = new Vector3 (pos.x, player.transform.root.position.y, player.transform.root.position.z);
			}
		
		} else if (player.transform.name == "Player 2")
		{
			if (player.GetComponent<State> ().inverse && Input.GetAxis (player.GetComponent<PlayerBehaviour> ().InputHorizontal) > 0)
			{
				player.transform.root.position = new Vector3 (pos.x, player.transform.root.position.y, player.transform.root.position.z);

			} else if (!player.GetComponent<State> ().inverse && Input.GetAxis (player.GetComponent<PlayerBehaviour> ().InputHorizontal) < 0)
			{
				player.transform.root.position = new Vector3 (pos.x, player.transform.root.position.y, player.transform.root.position.z);
			}
			
		}
	}
}
