/*
 * Plays named or given audio clips as short-lived sound objects and exposes the last-awakened
 * manager through a static Instance. Awake builds a name-to-clip lookup from the inspector array,
 * and GetClip serves the name-based Play overloads, which return null when a name is unknown. Each
 * Play creates a GameObject with an AudioSource, starts it and schedules its destruction after
 * clip.length seconds. Transform overloads parent the object to the emitter so the sound follows
 * it, while Vector3 overloads leave it at a fixed world point. Shorter overloads fill in 1 for
 * volume and pitch.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("sample.example/Manager/AudioManager")]
public class AudioManager : MonoBehaviour {
	public AudioClip[] clips;
	
	private Dictionary<string, AudioClip> _clips;
	
	private static AudioManager instance;
	
	public static AudioManager Instance {
		get {
			return AudioManager.instance;
		}
	}
	void Awake() {
		_clips=new Dictionary<string, AudioClip>();
		for (int i=0; i<clips.Length; i++) {
			// When two clips share a name, the first one in the array is kept and later ones are
			// skipped, so a lookup never throws on duplicates.
			if (!_clips.ContainsKey(clips[i].name)) {
				_clips.Add(clips[i].name, clips[i]);
			}
		}
		// Instance stays null until an Awake has run, and with several managers the last one to
		// wake replaces it.
		AudioManager.instance=this;
	}
	public AudioClip GetClip(string name) {
		// A lookup made before Awake finds no dictionary and returns null instead of throwing.
		if (_clips == null) return null;
		if (!_clips.ContainsKey(name)) return null;
		return _clips[name];
	}

	
	public float soundVolume = 1.0f; 
	public AudioSource Play(string audioClipName) {
		// With no emitter given, the sound is attached to the manager's own transform.
		return Play(audioClipName, transform,1.0f,1.0f);
	}
	
	public AudioSource Play(string audioClipName, Transform emitter) {
		return Play(audioClipName, emitter,1.0f,1.0f);
	}
	
	public AudioSource Play(string audioClipName, Transform emitter, float volume) {
		return Play(audioClipName, emitter, volume,1.0f);
	}

	public AudioSource Play(string audioClipName, Transform emitter, float volume, float pitch) {
		AudioClip clip=GetClip(audioClipName);
		if (clip == null) return null;
		
		GameObject go=new GameObject("Audio: "+clip.name);
		go.transform.position=emitter.position;
		// Parenting keeps the sound on a moving emitter, and destroying the emitter early also
		// destroys the sound object with it.
		go.transform.parent=emitter;
		
		AudioSource source=go.AddComponent<AudioSource>();
		source.clip=clip;
		// The master soundVolume scales the per-call volume, so for example 0.5 and 0.8 give 0.4.
		source.volume=soundVolume*volume;
		source.pitch=pitch;
		source.Play();

		UnityEngine.Object.Destroy(go, clip.length);
		// The returned source is destroyed together with its object once the timer runs out.
		return source;
	}
	//----------------POINT----------------	
	public AudioSource Play(string audioClipName, Vector3 point) {
		return Play(audioClipName, point, 1.0f, 1.0f);
	}
	
	public AudioSource Play(string audioClipName, Vector3 point, float volume) {
		return Play(audioClipName, point, volume, 1.0f);
	}

	public AudioSource Play(string audioClipName, Vector3 point, float volume, float pitch) {
		AudioClip clip=GetClip(audioClipName);
		if (clip == null) return null;
		GameObject go=new GameObject("Audio: "+clip.name);
		go.transform.position=point;
		
		AudioSource source=go.AddComponent<AudioSource>();
		source.clip=clip;
		source.volume=soundVolume*volume;
		source.pitch=pitch;
		source.Play();
		
		UnityEngine.Object.Destroy(go, clip.length);
		return source;
	}
	//----------------AudioClip----------------
	public AudioSource Play(AudioClip clip, Transform emitter) {
		return Play(clip, emitter, 1.0f, 1.0f);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, float volume) {
		return Play(clip, emitter, volume, 1.0f);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch) {
		GameObject go=new GameObject("Audio: "+clip.name);
		go.transform.position=emitter.position;
		go.transform.parent=emitter;
		
		AudioSource source=go.AddComponent<AudioSource>();
		source.clip=clip;
		// Unlike the name-based overloads, this volume is used exactly as passed and is not scaled
		// by soundVolume.
		source.volume=volume;
		source.pitch=pitch;
		source.Play();
		
		UnityEngine.Object.Destroy(go, clip.length);
		return source;
	}
	//----------------POINT----------------
	public AudioSource Play(AudioClip clip, Vector3 point) {
		return Play(clip, point, 1.0f, 1.0f);
	}
	
	public AudioSource Play(AudioClip clip, Vector3 point, float volume) {
		return Play(clip, point, volume, 1.0f);
	}
	
	public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch) {
		GameObject go=new GameObject("Audio: "+clip.name);
		go.transform.position=point;
		
		AudioSource source=go.AddComponent<AudioSource>();
		source.clip=clip;
		source.volume=volume;
		source.pitch=pitch;
		source.Play();
		
		UnityEngine.Object.Destroy(go, clip.length);
		return source;
	}
}
