using UnityEngine;

public class Blobshadow : MonoBehaviour {
	
	
	/// <summary>
	/// Set in Start from "Player 1" or "Player 2"; each needs a State component and a "Body" child
	/// holding "blobTarget", or Start throws.
	/// </summary>
	private GameObject target;//Target um unterscheiden zu können ob bodenkontakt der Figur erreicht wurde
	public bool P1;//Ob Player1 oder Player2
	
	
	private Vector3 tempPos;//die starting position des blobschadows 
	
	private float scaleX;//vorhandener Scale des Blobshadows
	private float scaleZ;//vorhandener Scale des Blobshadows
	/// <summary>
	/// Target height clamped to 1..2, so the shadow runs from full size down to half; at y 1.5 with
	/// scaleX 2 and preScale 1 the width is about 1.33. Below y 1 it stays full size; y scale is
	/// forced to 1.
	/// </summary>
	private float tempScale;//temporärer Scale zwischenspeicher
	private float preScale;//Scale des jeweiligen Spielers
	
	// Use this for initialization
	void Start () {
		//Skalierung Player1
		scaleX=transform.localScale.x;//vorhandenen Scale zwischenspeichern
		scaleZ=transform.localScale.z;//vorhandenen Scale zwischenspeichern
		//Feststellung welcher Player
		if(P1)
		{
			//Unterschied Scaling
			preScale=GameObject.Find("Player 1").GetComponent<State>().blobScale;
			//Vorposition Objekt
			tempPos=new Vector3(GameObject.Find("Player 1").transform.position.x,transform.position.y,GameObject.Find("Player 1").transform.position.z);
			//finden wo der target objekt in Hierarchie steckt ZIEL GEF
			target=FindTransform(GameObject.Find("Player 1").transform.Find("Body").transform,"blobTarget").gameObject;
		}
		else
		{
			//Unterschied Scaling
			preScale=GameObject.Find("Player 2").GetComponent<State>().blobScale;
			//Vorposition Objekt
			tempPos=new Vector3(GameObject.Find("Player 2").transform.position.x,transform.position.y,GameObject.Find("Player 2").transform.position.z);
			//finden wo der target objekt in Hierarchie steckt ZIEL GEF
			target=FindTransform(GameObject.Find("Player 2").transform.Find("Body").transform,"blobTarget").gameObject;
		}
		//Position Objekt zuweisen
		transform.position=tempPos;
	}
	
	// Update is called once per frame
	void Update () {
		//Blobshadow Position Coordinaten angleichung Spieler x/z bleiben y fix
		transform.position=new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
		//temp zwischenspeicher um Scale in x und z zu beinflußen
		tempScale=Mathf.Clamp(target.transform.position.y,1f,2f);
		//Scale in x/z Update, temp * scale*Unterschied Spieler
        transform.localScale = new Vector3((scaleX*(1/tempScale))*preScale, 1, (scaleZ*(1/tempScale))*preScale);
	}
	
	/// <summary>
	/// Checks the parent itself, then its active descendants; returns null when nothing matches.
	/// </summary>
	private Transform FindTransform(Transform parent, string name)
	{
	    if (parent.name == name)
	        return parent;
 
	    Transform[] collection = parent.GetComponentsInChildren<Transform>();
	    foreach (Transform child in collection)
	    {
	        if (child.name == name)
	            return child;
	    }
 
	    // nothing found? return null
	    return null;
	}
}
