/*
 * Plays hit, block and landing particles and picks audio clips for fighter events, passing each
 * clip's name to an AudioManager found on the "SoundStuff" object. Callers pass an integer state
 * to HitEffect or PlaySound, and a switch maps it to a particle system or a clip. Several states
 * pick one of three or five clips through ReturnRandom. Particle systems started by HitEffect are
 * stopped by the Stop coroutine just before their duration runs out. The AudioManager is looked up
 * 0.2 s after Start, so sounds can only play once that lookup has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectHandler : MonoBehaviour {

	public ParticleSystem ParticleBloodLeft;
	public ParticleSystem ParticleBloodRight;
	public ParticleSystem ParticleMediumAttack;
	public ParticleSystem ParticleBlockHit_right;
	public ParticleSystem ParticleBlockHit_left;
	private AudioManager Audio;
	public ParticleSystem landing;
	public AudioClip hitSound;
	public AudioClip heavySwoosh;
	public AudioClip jumpSwoosh;
	public AudioClip blockHit;
	public AudioClip ultraAnnounceSlender;
	public AudioClip ultraAnnounceBoxy;
	public AudioClip ultraAnnounceKnaster;
	public AudioClip ultraAnnounceTrucker;
	public AudioClip footstep;
	public AudioClip attackSound;
	public AudioClip attackSound2;
	public AudioClip attackSound3;
	public AudioClip attackSound4;
	public AudioClip attackSound5;
	public AudioClip getHitSound;
	public AudioClip getHitSound2;
	public AudioClip getHitSound3;
	public AudioClip IntroSound;
	public AudioClip IntroSound2;
	public AudioClip IntroSound3;
	public AudioClip UltraSound;
	public AudioClip UltraSound2;
	public AudioClip UltraSound3;
	public AudioClip WinSound;
	public AudioClip WinSound2;
	public AudioClip WinSound3;
	public AudioClip DeathSound;
	public AudioClip DeathSound2;
	public AudioClip DeathSound3;
	/// <summary>
	/// Shared by PlaySound and the Wait coroutines; a state with no matching case leaves it
	/// unchanged, so the last chosen clip plays again.
	/// </summary>
	private AudioClip Clip;
	private float randomhelper;
	private float timeMedium;
	private float timeBlood;
	
	public string attack = "=== Attacks ===";
	public string getshit = "=== GetsHit ===";
	public string IntroS = "=== Intro ===";
	public string UltraS = "=== Ultra ===";
	public string WinS = "=== Win ===";
	public string deathS = "=== Death ===";
	
	void Start () {
		// Deferred lookup: Audio stays null until this coroutine runs after 0.2 s.
		StartCoroutine(WaitforSearch(0.2f));
		// Stop times sit 0.01 s under each system's duration, so the stop call lands just before
		// the effect would end on its own.
		timeMedium = ParticleMediumAttack.duration - 0.01f;
		timeBlood = ParticleBloodRight.duration - 0.01f;
	}

	
	public void HitEffect(int state, Vector3 StartPos, bool inverse)
	{
		switch(state)
		{
		case 3: //MediumAtack
			ParticleMediumAttack.transform.position = StartPos;
			ParticleMediumAttack.Play();
			StopParticle(timeMedium, "ParticleMediumAttack");
			// inverse picks the blood side: false plays the left system and true the right, and
			// both share one stop.
			if(inverse == false)
			{
				ParticleBloodLeft.transform.position = StartPos;
				ParticleBloodLeft.Play();
				StopParticle(timeBlood, "ParticleBlood");
			}
			else
			{
				ParticleBloodRight.transform.position = StartPos;
				ParticleBloodRight.Play();
				StopParticle(timeBlood, "ParticleBlood");
			}
			break;
		case 4: //HeavyAtack
			break;
		case 5: //AttackJumpBegin
			break;
		case 6: //AttackUpBegin
			break;
		case 7: //Block
			// Block hits emit one particle instead of playing the system, so no stop is scheduled.
			if (inverse)
			{
				ParticleBlockHit_right.Emit (1);
			}
			else
			{
				ParticleBlockHit_left.Emit (1);
			}
			break;				
		}

	}

	
	public void landingdust()
	{
		landing.Emit(1);
	}
	
	public void PlaySound(int state)
	{
		switch (state) {
		case 0: //light attack
			Clip = hitSound;
			break;
		case 1: //heavy attack
			Clip = heavySwoosh;
			break;
		case 2: //jump attack
			Clip = jumpSwoosh;
			break;
		case 3: //block sound
			Clip = blockHit;
			break;
		case 4: //ultra announce
			Clip = ultraAnnounceSlender;
			break;
		case 5:
			// Picks one of five attack clips with equal chance via ReturnRandom(5f).
			randomhelper = ReturnRandom(5f);
			if(randomhelper == 1)
			{
				Clip = attackSound;
			}
			else if (randomhelper == 2)
			{
				Clip = attackSound2;
			}
			else if (randomhelper == 3)
			{
				Clip = attackSound3;
			}
			else if (randomhelper == 4)
			{
				Clip = attackSound4;
			}
			else if (randomhelper == 5)
			{
				Clip = attackSound5;
			}
			break;
		case 6:
			// Get-hit sounds are delayed 0.5 s and played by the coroutine, so return skips the
			// shared Audio.Play below.
			StartCoroutine(WaitGetHit(0.5f));
			return;
		case 7:

			randomhelper = ReturnRandom(3f);
			if(randomhelper == 1)
			{
				Clip = IntroSound;
			}
			else if (randomhelper == 2)
			{
				Clip = IntroSound2;
			}
			else if (randomhelper == 3)
			{
				Clip = IntroSound3;
			}
			break;
		case 8:

			randomhelper = ReturnRandom(3f);
			if(randomhelper == 1)
			{
				Clip = UltraSound;
			}
			else if (randomhelper == 2)
			{
				Clip = UltraSound2;
			}
			else if (randomhelper == 3)
			{
				Clip = UltraSound3;
			}
			break;
		case 9:

			randomhelper = ReturnRandom(3f);
			if(randomhelper == 1)
			{
				Clip = WinSound;
			}
			else if (randomhelper == 2)
			{
				Clip = WinSound2;
			}
			else if (randomhelper == 3)
			{
				Clip = WinSound3;
			}
			break;
		case 10:

			randomhelper = ReturnRandom(3f);
			if(randomhelper == 1)
			{
				Clip = DeathSound;
			}
			else if (randomhelper == 2)
			{
				Clip = DeathSound2;
			}
			else if (randomhelper == 3)
			{
				Clip = DeathSound3;
			}
			break;
		case 11: //ultra announce2
			Clip = ultraAnnounceTrucker;
			break;
		case 12: //respawnmv
			Clip = footstep;
			break;
		case 13: //ultra announce3
			Clip = ultraAnnounceBoxy;
			break;
		case 14: //ultra announce4
			Clip = ultraAnnounceKnaster;
			break;
		}
		// Only the clip's name is handed to the AudioManager; a null Clip here would throw.
		Audio.Play (Clip.name);
	}
	
	private void StopParticle(float time, string name)
	{
		StartCoroutine(Stop(time, name));
	}
	
	/// <summary>
	/// Splits [0,1] into max equal slices and returns the 1-based slice the random value falls in;
	/// e.g. max 3 gives slice 0.333, and a roll of 0.5 lies in (0.333, 0.667], so it returns 2.
	/// Values past slice*5 return 6.
	/// </summary>
	private int ReturnRandom(float max)
	{
		float random = UnityEngine.Random.Range(0f,1f);
		float slice = 1f / max;
		if(random <= slice)
		{
			return 1;
		}
		else if (random > slice && random <= (slice*2))
		{
			return 2;
		}
		else if (random > (slice*2) && random <= (slice*3))
		{
			return 3;
		}
		else if (random > (slice*3) && random <= (slice*4))
		{
			return 4;
		}
		else if (random > (slice*4) && random <= (slice*5))
		{
			return 5;
		}
		else if (random > (slice*5))
		{
			return 6;
		}
		else 
		{
			return 7;
		}
	}
	
	IEnumerator Stop(float seconds, string name)
	{
		yield return new WaitForSeconds(seconds);
		// The name string selects which systems to stop; the blood case stops both sides,
		// whichever one was played.
		switch(name)
		{
		case "ParticleMediumAttack":
			ParticleMediumAttack.Stop(true);
			break;
		case "ParticleBlood":
			ParticleBloodRight.Stop(true);
			ParticleBloodLeft.Stop(true);
			break;
		}
	}
	
	IEnumerator WaitforSearch(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Audio = GameObject.Find("SoundStuff").GetComponent<AudioManager>();
	}
	
	/// <summary>
	/// Same random three-way pick as PlaySound's clip cases, run after a delay; PlaySound state 6
	/// starts it with 0.5 s.
	/// </summary>
	public IEnumerator WaitGetHit(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		randomhelper = ReturnRandom (3f);
		if (randomhelper == 1) {
			Clip = getHitSound;
		} 
		else if (randomhelper == 2) 
		{
			Clip = getHitSound2;
		} 
		else if (randomhelper == 3) 
		{
			Clip = getHitSound3;
		}
		Audio.Play (Clip.name);
	}
	
	/// <summary>
	/// Picks one of the three win clips after the given delay, like PlaySound state 9.
	/// </summary>
	public IEnumerator WaitWin(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		randomhelper = ReturnRandom (3f);
		if (randomhelper == 1) {
			Clip = WinSound;
		} 
		else if (randomhelper == 2) 
		{
			Clip = WinSound2;
		} 
		else if (randomhelper == 3) 
		{
			Clip = WinSound3;
		}
		Audio.Play (Clip.name);
	}
}
