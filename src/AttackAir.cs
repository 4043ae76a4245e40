/*
 * An air attack whose collision handler reports every attack-box contact as "airAttack", with
 * lerpDistance 0.8, to the CombatBehaviour on the box's root object. Unlike the limb-filtered
 * attacks, it ignores usesFeet and the box name.
 */
using UnityEngine;
using System.Collections;

public class AttackAir : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	private CollisionHitbox HitboxLightAttack;
	private Animations AnimationScript;
	public float lerpDistance = 0.8f;
	
	public AttackAir(string AttackTrigger, AttackAnimation AttackAnimation, bool usesFeet) : base(AttackTrigger, AttackAnimation)
	{
		
	}
	
	public override void NotifyCollision(Collider other, GameObject AttackBox)
	{
		AttackBox.transform.root.GetComponent<CombatBehaviour>().Hit("airAttack",lerpDistance);
	
		
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
