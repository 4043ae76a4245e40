using UnityEngine;

public class CamShake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	// Camera shake beim landen nachdem swing attacke losgelassen wird für Laster
	public void LandingShake(string tag)
	{
		// Only "Player 1" and "Player 2" shake, Player 1 much harder; any other tag does nothing.
		if(tag=="Player 1")
		iTween.ShakePosition(gameObject, new Vector3(0.3f, 0.3f, 0.3f),0.2f);
		else if(tag=="Player 2")
		iTween.ShakePosition(gameObject, new Vector3(0.05f, 0.05f, 0.05f),0.05f);
	}
	// Camera shake beim Schlag 
	public void ImpactShake(string tag)
	{
		// The Player 2 impact shake has zero z amplitude, so it never moves the camera in depth.
		if(tag=="Player 1")
		iTween.ShakePosition(gameObject, new Vector3(0.4f, 0.4f, 0.4f),0.1f);
		else if(tag=="Player 2")
		iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0.0f),0.1f);
	}
}
