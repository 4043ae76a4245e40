/*
 * Each frame, Checkstate maps the integer animationState to a clip on the child named playerName
 * under OwnPlayer. It picks the Inverse variant of that clip when the player's State.inverse is
 * set. Other scripts drive it by writing animationState; for example, AttackManager sets it to
 * attack and later back to idle. WaitWinAnim plays the win clip after a delay and parks the state
 * so the clip is not replaced. StopAnimation halts whatever the child is playing.
 */
using UnityEngine;
using System.Collections;

public class Animations : MonoBehaviour {
	
	public bool debug;

	public Transform OwnPlayer;
	
	public AnimationClip animIdle;
	public AnimationClip animIdleInverse;
	
	public AnimationClip animWalk;
	public AnimationClip animWalkInverse;
	
	public AnimationClip animWalkBack;
	public AnimationClip animWalkBackInverse;
	
	public AnimationClip animDeath;
	public AnimationClip animDeathInverse;
	
	public AnimationClip animJumpIdle;
	public AnimationClip animJumpIdleInverse;
	
	public AnimationClip animGetsHit;
	public AnimationClip animGetsHitInverse;
	
	public AnimationClip animGetsHitBlock;
	public AnimationClip animGetsHitBlockInverse;
	
	public AnimationClip animGetsHitCrouch;
	public AnimationClip animGetsHitCrouchInverse;
	
	public AnimationClip animGetsHitBlockCrouch;
	public AnimationClip animGetsHitBlockCrouchInverse;
	
	
	public AnimationClip animCrouch;
	public AnimationClip animCrouchInverse;
	
	public AnimationClip animDashBackward;
	public AnimationClip animDashBackwardInverse;
	
	public AnimationClip animRun;
	public AnimationClip animRunInverse;
	
	public AnimationClip animTaunt;
	public AnimationClip animTauntInverse;
	
	public AnimationClip animIntro;
	public AnimationClip animIntroInverse;
	
	public AnimationClip animWin;
	public AnimationClip animWinInverse;
	
	public AnimationClip animGetUp;
	public AnimationClip animGetUpInverse;

	/// <summary>
	/// Checkstate reads this every frame. Values 0 to 16 select a clip, and any other value matches
	/// no case, so nothing new is started.
	/// </summary>
	public int animationState;
	/// <summary>
	/// Only the idle, gets-hit and crouching gets-hit cases update this name; every other state
	/// leaves the previous one in place.
	/// </summary>
	public string playingAnim;

	public string playerName = "Body";

	
	/// <summary>
	/// Named values for the first eight animationState cases. Cases 8 to 16 are only used as raw
	/// numbers.
	/// </summary>
	public static int idle = 0;
	public static int walkForward = 1;
	public static int attack = 2;
	public static int walkBack = 3;
	public static int dying = 4;
	public static int jump = 5;
	public static int isHit = 6;
	public static int crouch = 7;



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Checkstate();
	}

	//Aktionen auf die definierten Animationszustände
	private void Checkstate(){
		if (debug) {
			Debug.Log("case: "+ animationState);
		}
		// Checkstate runs every frame, so the current state's CrossFade is requested again on
		// every frame. Each case looks up the State component and the playerName child anew.
		switch(animationState){
		case 0:
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animIdleInverse.name, .1f);
				playingAnim = animIdleInverse.name;
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animIdle.name, .1f);
				playingAnim = animIdle.name;
			}
			
			break;
			
		case 1: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWalkInverse.name, .1f);
				
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWalk.name, .1f);
				
			}
			
			break;
			
		// The attack state starts no clip here. AttackManager cross-fades the attack clip itself,
		// and this empty case keeps Checkstate from replacing it on later frames.
		case 2: 

			
			break;
			
		case 3: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWalkBackInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWalkBack.name, .1f);
			}
			
			break;
			
		case 4: 

			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animDeathInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animDeath.name, .1f);
			}

			
			break;
			
		case 5: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animJumpIdleInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animJumpIdle.name, .1f);
			}

			
			break;
			
		// Gets-hit uses Play with StopAll instead of a cross-fade, so the hit clip cuts in with
		// every other clip stopped.
		case 6: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.Play(animGetsHitInverse.name, PlayMode.StopAll);
				
				playingAnim = animGetsHitInverse.name;
			}else{
				OwnPlayer.transform.Find(playerName).animation.Play(animGetsHit.name,PlayMode.StopAll);
				playingAnim = animGetsHit.name;
			}
			
			break;
			
		// Crouch blends over 0.2 seconds, twice the 0.1 used by the other cross-fades.
		case 7: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animCrouchInverse.name, .2f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animCrouch.name, .2f);
			}
			
			
			break;
			
		// From here on the states have no named constant, so callers must write these numbers
		// directly.
		case 8: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetsHitBlockInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetsHitBlock.name, .1f);
			}
			
			
			break;
			
		case 9: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetsHitBlockCrouchInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetsHitBlockCrouch.name, .1f);
			}
			
			
			break;
			
		case 10: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetsHitCrouchInverse.name, .1f);
				playingAnim = animGetsHitCrouchInverse.name;
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetsHitCrouch.name, .1f);
				playingAnim = animGetsHitCrouch.name;
			}
			
			
			break;
			
		case 11: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animDashBackwardInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animDashBackward.name, .1f);
			}
			
			
			break;
			
		case 12: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animRunInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animRun.name, .1f);
			}
			
			
			break;
			
		case 13: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animTauntInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animTaunt.name, .1f);
			}
			
			
			break;
			
		case 14: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animIntroInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animIntro.name, .1f);
			}
			
			
			break;
			
		case 15: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWinInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWin.name, .1f);
			}
			
			
			break;
			
		case 16: 
			
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetUpInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animGetUp.name, .1f);
			}
			
			
			break;
	}
	}
	
	//Stoppt die Aktuell laufende Animation
	public void  StopAnimation (){
		// Stops every clip on the playerName child. While the component stays enabled, the next
		// Update can start a clip again through Checkstate.
		OwnPlayer.transform.Find(playerName).animation.Stop();
	}
	
	/// <summary>
	/// After the delay, this sets the state to attack so that Checkstate's empty attack case leaves
	/// the win clip untouched on later frames.
	/// </summary>
	public IEnumerator WaitWinAnim(float seconds){
		yield return new WaitForSeconds(seconds);
		animationState = attack;
		
			if(OwnPlayer.GetComponent<State>().inverse){
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWinInverse.name, .1f);
			}else{
				OwnPlayer.transform.Find(playerName).animation.CrossFade(animWin.name, .1f);
			}
	}
	
	private IEnumerator DeathWait(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
		StopAnimation();
		enabled = false;
	}
	
	public int getAnimationState(){
		return animationState;
	}
}
