/*
 * Base for every attack. Each attack holds its trigger button name and its animation, and asks its
 * manager to make it active when that button arrives. Subclasses override NotifyCollision to react
 * to attack-box contacts.
 */
using UnityEngine;

public abstract class AttackBase
{
		
	private string AttackTrigger;
	public AttackAnimation AttackAnimation;
	
	public AttackManager myAttackManager;
	public float activeLerp;
	
	public AttackBase(string AttackTrigger, AttackAnimation AttackAnimation)
	{
		this.AttackTrigger = AttackTrigger;
		this.AttackAnimation = AttackAnimation;
	}
	
	public void ButtonPressed (string Button)
	{
		// This is an exact, case-sensitive match, and the manager may still refuse the request if
		// another attack is running.
		if(AttackTrigger == Button)
		{
			myAttackManager.SetActiveAttack(this);
		}
	}
	
	public virtual void NotifyCollision(Collider other, GameObject AttackBox){
				Debug.Log("Hit signal in der Attack Base angekommen, Funktion wurde nicht durch aktive Attacke überschrieben!");
	
	}
	
}
