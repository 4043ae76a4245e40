/*
 * Pairs an attack clip with the cross-fade time AttackManager uses when it starts that attack.
 */
using UnityEngine;

public class AttackAnimation
{
	
	public AnimationClip myAnimationClip;
	public float BlendTime;
	
	
	public AttackAnimation(AnimationClip myAnimationClip, float BlendTime){
		this.myAnimationClip = myAnimationClip;
		this.BlendTime = BlendTime;
		
	}
	
}
