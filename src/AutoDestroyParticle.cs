using UnityEngine;

public class AutoDestroyParticle : MonoBehaviour {
	private ParticleSystem particle;
	
	// Use this for initialization
	void Start () {
		particle = GetComponent<ParticleSystem> ();
		// Waits for the last particle to die: duration 2 + lifetime 1 + delay 0.5 gives 3.5
		// seconds. Needs a ParticleSystem on this object.
		Destroy(this.gameObject,(particle.duration+particle.startLifetime+particle.startDelay));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
