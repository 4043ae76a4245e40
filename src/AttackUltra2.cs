/*
 * The second ultra attack counts hits only from the foot or the hand attack boxes, chosen by
 * usesFeet. A matching contact reports "ultra2Attack" to the CombatBehaviour on the box's root
 * object.
 */
using UnityEngine;
using System.Collections;

public class AttackUltra2 : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	/// <summary>
	/// This field is never assigned, so Hit receives the float default of 0.
	/// </summary>
	private float lerpDistance;
	
	
	public AttackUltra2(string AttackTrigger, AttackAnimation AttackAnimation, bool usesFeet) : base(AttackTrigger, AttackAnimation)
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
		if(AttackBox.name == AttackLimpLeft || AttackBox.name == AttackLimpRight)
		{
			AttackBox.transform.root.GetComponent<CombatBehaviour>().Hit("ultra2Attack", lerpDistance);
		}
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
