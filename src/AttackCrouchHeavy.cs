/*
 * A crouching heavy attack that counts hits only from the two attack boxes of the chosen limbs:
 * the feet when usesFeet is set, otherwise the hands. A match reports "crouchHeavyAttack" with a
 * lerp distance of 0.5 to the CombatBehaviour on the box's root object.
 */
using UnityEngine;
using System.Collections;

public class AttackCrouchHeavy : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	private CollisionHitbox HitboxLightAttack;
	private Animations AnimationScript;
	private float lerpDistance = 0.5f;
	
	public AttackCrouchHeavy(string AttackTrigger, AttackAnimation AttackAnimation, bool usesFeet) : base(AttackTrigger, AttackAnimation)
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
		// Boxes of the other limb pair are ignored; for example, a hand box does not count when
		// the attack was built with usesFeet true.
		if(AttackBox.name == AttackLimpLeft || AttackBox.name == AttackLimpRight)
		{
			AttackBox.transform.root.GetComponent<CombatBehaviour>().Hit("crouchHeavyAttack",lerpDistance);
		}
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
