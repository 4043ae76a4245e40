/*
 * Routes button presses to the registered attacks and keeps at most one attack active per
 * character. When an attack claims a button, SetActiveAttack marks the character as attacking and
 * cross-fades the attack's clip. Unless the character is blocking, it also starts a timer on the
 * CombatBehaviour that waits out the clip's length, then resets the combat flags and clears the
 * active attack. Attack-box collisions are forwarded only to the active attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackManager
	{
	public bool isPlaying = false;
		
	public GameObject Character;
	
	public string AnimMesh;
	
	/// <summary>
	/// Each attack receives this manager on registration and sees every button press in
	/// registration order. If two attacks share a trigger, the one registered first becomes active.
	/// </summary>
	public List<AttackBase> PossibleAttacks = new List<AttackBase>();
	public AttackBase ActiveAttack;
	public float activeLerp;
	
	public AttackManager(GameObject Character, string AnimMesh)
	{
		
		this.Character = Character;
		this.AnimMesh = AnimMesh;
		ActiveAttack = null;
	}
		
	//registriert neue Attacken bei AttackManager
	public void RegisterAttack(AttackBase NewAttack)
	{
		NewAttack.myAttackManager = this;	
		PossibleAttacks.Add(NewAttack);
	}
	
	public void ButtonPressed(string Button)
	{
		foreach (AttackBase A in PossibleAttacks)
		{
			A.ButtonPressed(Button);
		}
	}
	
	public void SetActiveAttack(AttackBase NewActiveAttack)
	{
		if(ActiveAttack != null) //nur setzen wenn ActiveAttack auch auf Null ist - Attacke kann nicht überschrieben werden, wenn noch aktive Attacke läuft
		{
			return;	
		}
		
		ActiveAttack = NewActiveAttack;
		
		// Flags the character as attacking and moves Animations to the attack state. That state's
		// Checkstate case plays nothing, so the cross-fade below is not overridden on the next
		// frame.
		Character.GetComponent<CombatBehaviour>().punched = true;
		
		Character.GetComponent<CombatBehaviour>().AnimationScript.animationState = Animations.attack;
		
		activeLerp = ActiveAttack.activeLerp;
		
		
		// The clip choice here is reversed from Animations. With State.inverse false, the clip
		// name gets an "Inverse" suffix (clip "Kick" plays "KickInverse"); with it true, the plain
		// name plays. Both names must exist on the AnimMesh child's Animation.
		if(!Character.GetComponent<State>().inverse)
		Character.transform.Find(AnimMesh).animation.CrossFade(ActiveAttack.AttackAnimation.myAnimationClip.name + "Inverse", ActiveAttack.AttackAnimation.BlendTime);
		else
		Character.transform.Find(AnimMesh).animation.CrossFade(ActiveAttack.AttackAnimation.myAnimationClip.name, ActiveAttack.AttackAnimation.BlendTime);
		
		// AttackManager is not a MonoBehaviour, so the reset timer runs as a coroutine on the
		// character's CombatBehaviour for the clip's length. When block is true, no timer starts
		// and the reset below does not run for this attack.
		if(Character.GetComponent<CombatBehaviour>().block == false )
		Character.GetComponent<CombatBehaviour>().StartCoroutine(waitTime(ActiveAttack.AttackAnimation.myAnimationClip.length));
		
	}
	
	public void NotifyCollision(Collider other, GameObject AttackBox)
	{
		// Between attacks, attack-box contacts are dropped.
		if(ActiveAttack != null)
		{
			ActiveAttack.NotifyCollision(other,AttackBox);	
		}
	}
	
	public void SetAttackAnimation(AttackAnimation AttackAnimation)
	{

	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
		// If deathOnce is set, nothing is reset and ActiveAttack stays set, so this manager
		// refuses further attacks.
		if(!Character.GetComponent<CombatBehaviour>().deathOnce){
		
		// With blockCrouch set, the flags stay untouched, but ActiveAttack is still cleared at the
		// end.
		if(!Character.GetComponent<CombatBehaviour>().blockCrouch ){
		if(!Character.GetComponent<CombatBehaviour>().crouchingAttack && !Character.GetComponent<CombatBehaviour>().getsUp){
		
		// Returns the character to idle unless it has won and the enemy has not. If both have won,
		// it still goes back to idle.
		if(!Character.GetComponent<PlayerBehaviour>().won || Character.GetComponent<CombatBehaviour>().Enemy.GetComponent<PlayerBehaviour>().won)
		{Character.GetComponent<CombatBehaviour>().AnimationScript.animationState = Animations.idle;}
		}
		// After an ultra that left the enemy with health above 0, input is handed back to both
		// fighters, and blocking and push-back are enabled again.
		if(Character.GetComponent<CombatBehaviour>().performingUltra && Character.GetComponent<CombatBehaviour>().Enemy.GetComponent<State>().health > 0){
			Character.GetComponent<CombatBehaviour>().allowInput = true;
			Character.GetComponent<CombatBehaviour>().blockingPossible = true;
			Character.GetComponent<CombatBehaviour>().Enemy.GetComponent<CombatBehaviour>().allowInput = true;
			Character.GetComponent<CombatBehaviour>().Enemy.GetComponent<CombatBehaviour>().pushBackPossible = true;
		}
		// Clears this character's per-attack flags, then restores the enemy's blocking and its
		// Hitbox child collider.
		Character.GetComponent<CombatBehaviour>().attackPressedOnce = false;
		Character.GetComponent<CombatBehaviour>().punched = false;
		Character.GetComponent<CombatBehaviour>().once = false;
		Character.GetComponent<CombatBehaviour>().performingUltra = false;
		Character.GetComponent<CombatBehaviour>().crouchingAttack = false;
		Character.GetComponent<CombatBehaviour>().Enemy.GetComponent<CombatBehaviour>().blockingPossible = true;
		Character.GetComponent<CombatBehaviour>().Enemy.GetComponent<CombatBehaviour>().getsHitUltra = false;
		Character.GetComponent<CombatBehaviour>().Enemy.transform.FindChild("Hitbox").collider.enabled = true;
		}
		
		// Clearing the active attack lets the next matching button press start a new attack.
		ActiveAttack = null;
	}
	}
	
	public AttackBase getActiveAttack(){
		return ActiveAttack;
	}
}
