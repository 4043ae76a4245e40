/*
 * Moves the object along the path transforms with iTween in an endless loop: it waits a random 0
 * to 3 seconds, tweens over time seconds, and the tween's oncomplete calls reset, which starts the
 * next wait.
 */
using UnityEngine;
using System.Collections;

public class MoveAlongWaypoints : MonoBehaviour {
	
	/*This script controles all the moving objects in the Diner Menu background*/
	
	public Transform[] path;
	public float time = 7.0f;
	
	void Start () {
		reset ();
		
	}
	
	
	void OnDrawGizmos()
	{
		iTween.DrawPath(path);
	}
	
	void tween()
	{
		iTween.MoveTo( gameObject, iTween.Hash( "path", path, "time", time, "orienttopath", true, "looktime", .6, "easetype", "easeInOutSine", "oncomplete", "reset" ) );
	
	}
	
	
	void reset()
	{
		StartCoroutine(WaitTime(Random.Range(0f,3f)));
	}
	
	IEnumerator WaitTime(float seconds)
	{
		yield return new WaitForSeconds (seconds);
		tween();
	}
	
}
