/*
 * A standing heavy attack that counts hits only from the foot or the hand attack boxes, chosen by
 * usesFeet. Each matching contact reports "heavyAttack" with a lerp distance of 0.8 to the
 * CombatBehaviour on the box's root object.
 */
using UnityEngine;
using System.Collections;

public class AttackHeavy : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	private float lerpDistance = 0.8f;
	
	public AttackHeavy(string AttackTrigger, AttackAnimation AttackAnimation, bool usesFeet) : base(AttackTrigger, AttackAnimation)
	{
		
		if(usesFeet)
		{
			AttackLimpLeft = "AttackBoxLeftFoot";
			AttackLimpRight = "AttackBoxRightFoot";
		}else{
			AttackLimpLeft = "AttackBoxLeftHand";
			AttackLimpRight = "AttackBoxRightHand";
		}
		
	}
	
	public override void NotifyCollision(Collider other, GameObject AttackBox)
	{
		// Box names must match the strings set in the constructor exactly.
		if(AttackBox.name == AttackLimpLeft || AttackBox.name == AttackLimpRight)
		{
			AttackBox.transform.root.GetComponent<CombatBehaviour>().Hit("heavyAttack",lerpDistance);
		}
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
