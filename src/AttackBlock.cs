/*
 * A block entry that, once active, plays its clip through AttackManager. Its NotifyCollision is
 * empty, so attack-box contacts during the block have no effect.
 */
using UnityEngine;
using System.Collections;

public class AttackBlock : AttackBase
{
	
	private string AttackLimpLeft;
	private string AttackLimpRight;
	private CollisionHitbox HitboxLightAttack;
	private Animations AnimationScript;
	
	public AttackBlock(string AttackTrigger, AttackAnimation AttackAnimation) : base(AttackTrigger, AttackAnimation)
	{
		
	}
	
	public override void NotifyCollision(Collider other, GameObject AttackBox)
	{
	}
	
	private IEnumerator waitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
	}
}
