/*
 * An attack entry for being struck by the first ultra; its collision handler only writes a log
 * line.
 */
using UnityEngine;

public class AttackUltra1GetsHit : AttackBase
{
			
	public AttackUltra1GetsHit(string AttackTrigger, AttackAnimation AttackAnimation) : base(AttackTrigger, AttackAnimation)
	{
		
	}
	
	public override void NotifyCollision(Collider other, GameObject AttackBox)
	{
		Debug.Log("Von Ultra1 Getroffen!");
	}
}
