/*
 * Emits dust and plays a footstep sound when this trigger touches an object named "Floor" while
 * the root object's Animations state is walking forward or back.
 */
using UnityEngine;
using System.Collections;

public class Footsteps : MonoBehaviour
{
		private GameObject Player;
		private bool active;
		public ParticleSystem particle;
		public AudioClip footstep;
		private AudioManager Audio;
		
		// Use this for initialization
		void Start ()
		{
				StartCoroutine(WaitforSearch(0.3f));
				// The root object is treated as the player that owns the Animations component.
				Player = transform.root.gameObject;	
		}
		
		// Update is called once per frame
		void Update ()
		{				
				// Recomputed every frame so OnTriggerEnter sees the current walking state.
				if (Player.GetComponent<Animations>().animationState == Animations.walkForward || Player.GetComponent<Animations>().animationState == Animations.walkBack) {
						active = true;
				} else {
						active = false;
				}
		}
		
		void OnTriggerEnter (Collider hit)
		{
				if (hit.transform.name == "Floor" && active) {
						particle.Emit (3);
						Audio.Play (footstep.name);
				}
		}
		
		IEnumerator WaitforSearch (float seconds)
		{
				yield return new WaitForSeconds (seconds);
				Audio = GameObject.Find ("SoundStuff").GetComponent<AudioManager>();
		}
}
