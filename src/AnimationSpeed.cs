/*
 * Sets the playback speed of one named clip on an Animation component. When clamp is on, Update
 * drives that clip's time by hand so it sweeps forward and back between Animstart and AnimStop.
 * The debug flag logs the driven time each frame.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour {
	public Animation AnimationComponent;
	
	public string animationName = "mechanic_Idle";
	
	public float animationSpeed = 1;
	
	
	public bool clamp;
	
	public float Animstart =0.3f;
	public float AnimStop = 1f;
	
	public bool debug;
	
	/// <summary>
	/// The sign of the time step, +1 or -1; Clamping flips it at either bound.
	/// </summary>
	private int direction = 1;
	
	private float animTime = 0.3f;
	
	// Use this for initialization
	void Start () {
	
		AnimationComponent.animation[animationName].speed = animationSpeed;
		
		if(clamp)
		{
			animTime = Animstart; 
			
			AnimationComponent.animation[animationName].time = animTime;
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(clamp)
		{
			animTime += (Time.deltaTime * direction);
			
			Clamping(animTime,Animstart,AnimStop);
			
			AnimationComponent.animation[animationName].time = animTime;
		
		}
		
		if(debug)
		{
			Debug.Log(animTime);
		
		}
		
	}
	
	/// <summary>
	/// Stores the clamped time and reverses direction once a bound is reached or passed. For
	/// example, time 1.02 with stop 1 is stored as 1 and direction becomes -1.
	/// </summary>
	void Clamping(float time, float start, float stop)
	{
		
		animTime = Mathf.Clamp(time,start,stop);
			
		if(time >= stop || time <= start)
		{
			direction *= -1;
				
		}
		
	}
	
}
