/*
 * Holds a single "RoundMusic" object, made on the first GetInstance call and kept across scene
 * loads, that loops the first AudioManager clip at volume 0.1. Update clears allowStart once
 * either player's score is not 0. ResetSound and StartSound stop and restart the source made in
 * Start.
 */
using UnityEngine;

public class RoundMusicHandler : MonoBehaviour 
{
	private static GameObject Instance;

	private AudioClip Music;
	
	private AudioSource source;
	
	bool allowStart = true;

	public static GameObject GetInstance()
	{
		if( Instance == null)
		{
			Instance = new GameObject("RoundMusic");
			Instance.AddComponent<RoundMusicHandler>();
		}
		
		return Instance;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);    
	}
	
	void Start () 
	{
		if(allowStart)
		{
			Music = GameObject.Find("SoundStuff").GetComponent<AudioManager>().clips[0];
			
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Music;
			source.loop = true;
			source.volume = 0.1f;
			source.Play();
		}
	}

	void Update()
	{
		if(GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score != 0 || GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P2Score != 0)
		{
			allowStart = false;
		}
	}
	
	public void ResetSound()
	{	
		source.Stop();
	}
	
	public void StartSound()
	{
		source.Play();
	}
}
