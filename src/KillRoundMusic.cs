/*
 * When this object wakes in a newly loaded scene, it destroys the first object named RoundMusic it
 * finds and logs whether one existed.
 */
using UnityEngine;


public class KillRoundMusic : MonoBehaviour {
	
	/*Script for deletion of the roundmusic element whenever a new level is loaded.  Could probably use
	 * it for other objects as well. */
	
	
	
	void Awake () {
	
		if (GameObject.Find("RoundMusic")!=null)
		{
			Destroy(GameObject.Find("RoundMusic"));
			Debug.Log ("Killed the roundmusic from previous round");
		}
		else 
		{
			Debug.Log ("Could not find any other music object");
		}
			
	}
	

}
