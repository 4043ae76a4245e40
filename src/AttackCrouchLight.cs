/*
 * A crouching light attack that counts hits only from the attack boxes of the chosen limbs: the
 * feet when usesFeet is set, otherwise the hands. A match reports "crouchLightAttack" with a lerp
 * distance of 0.5 to the CombatBehaviour on the box's root object.
 */
using UnityEngine;
using System.Collections;

public class AttackCrouchLight : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	private CollisionHitbox HitboxLightAttack;
	private Animations AnimationScript;
	private float lerpDistance = 0.5f;
	
	public AttackCrouchLight(string AttackTrigger, AttackAnimation AttackAnimation, bool usesFeet) : base(AttackTrigger, AttackAnimation)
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
		// A box whose name matches neither limb string, such as a hand box on a feet attack,
		// produces no hit.
		if(AttackBox.name == AttackLimpLeft || AttackBox.name == AttackLimpRight)
		{
			AttackBox.transform.root.GetComponent<CombatBehaviour>().Hit("crouchLightAttack",lerpDistance);
		}
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
