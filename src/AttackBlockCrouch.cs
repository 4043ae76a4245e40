/*
 * A crouching block whose only reaction to attack-box contacts is a log line. Like any attack,
 * once active it plays its clip through AttackManager.
 */
using UnityEngine;
using System.Collections;

public class AttackBlockCrouch : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	private CollisionHitbox HitboxLightAttack;
	private Animations AnimationScript;
	
	public AttackBlockCrouch(string AttackTrigger, AttackAnimation AttackAnimation) : base(AttackTrigger, AttackAnimation)
	{
		
	}
	
	public override void NotifyCollision(Collider other, GameObject AttackBox)
	{
		Debug.Log("Blocked Attack!");
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
