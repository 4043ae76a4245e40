/*
 * Scripted opponent driven through AIController's fake input. Start caches the enemy along with
 * the enemy's Animations and CombatBehaviour, then starts two endless coroutines. locomotion sets
 * the horizontal axis each frame, walking forward until within attackRange. run reacts to the
 * enemy's attacks and attacks whenever in range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SimpleAI : AIController
{   
	GameObject m_other;
    Animations m_otherState;

    /* Player Behaviour */ 
    CombatBehaviour m_combat;
    public float attackRange = 2.2f;
    public float fleeDistance = 4f;
    bool m_flee = false;
    
    public new void Start() 
    { 
        // base.Start must run first so forwardDir and backwardDir have the State they read.
        base.Start();
        // Enemy must already be assigned when this Start runs; m_combat holds the enemy's
        // CombatBehaviour, not this object's.
        m_other = GetComponent<CombatBehaviour>().Enemy;
        m_otherState = m_other.GetComponent<Animations>();
        m_combat = m_other.GetComponent<CombatBehaviour>();
        StartCoroutine(run());
        StartCoroutine(locomotion());
    }

    IEnumerator locomotion()
    {
    	while (true)
    	{
    		if (!m_flee)
    		{
		    	if (!inRange())
		    	{
		    		move(forwardDir());
		    	}
		    	else
		    	{
		    		move(0);
		    	}
		    }
		    else
		    {
		    	if (inRange()) dash(backwardDir());
		    	if (belowFleeDistance()) 
		    	{
		    		move(backwardDir());
		    	}
		    	else
		    	{
		    		move(0);
		    	}
		    }
	        yield return null;
    	}
    }

    float distance()
    {
    	return (m_other.transform.position - transform.position).magnitude;
    }



    public IEnumerator avoidHit()
    {
    	// random coin for defense	 
    	if (MathUtils.coin()) {
    		// Either blocks for one second or jumps forward, then pauses 0.5 s before run
    		// continues.
    		yield return StartCoroutine(pressButton("Block", 1.0f));
    	} else {
    		yield return StartCoroutine(jumpForward());
    	}

    	yield return new WaitForSeconds(0.5f);
    	
    }

    public bool inRange()
    {
    	return (distance() < attackRange);
    }

    public bool belowFleeDistance()
    {
    	return (distance() < fleeDistance);
    }

    IEnumerator attack()
    {
    	// At 260 ultra or more it always uses Ultra2Attack; otherwise light is chosen with chance
    	// 1/2, medium 1/4 and heavy 1/4.
    	if (myState().ultra >= 260)
    	{
    		yield return StartCoroutine(pressButton("Ultra2Attack", 0.1f));
    	}
    	else if (MathUtils.coin())
    	{
	    	yield return StartCoroutine(pressButton("LightAttack", 0.1f));
    	}
    	else if (MathUtils.coin())
    	{
    		yield return StartCoroutine(pressButton("MediumAttack", 0.1f));

    	}
    	else
    	{
    		yield return StartCoroutine(pressButton("HeavyAttack", 0.1f));
    	}
    }

    IEnumerator run()
    {
    	while (true)
    	{
    		if (m_otherState.getAnimationState() == Animations.attack)
    		{
	    		
	    		// Against the enemy's AttackBlock it crouches, waits 0.2 s, does a crouching light
	    		// attack, stands and follows with a medium attack.
	    		if (m_combat.currentAttack() == "AttackBlock")
	    		{
	    			crouch();
	    			yield return new WaitForSeconds(0.2f);	
	    			yield return StartCoroutine(pressButton("AttackCrouchLight", 0.1f));
	    			standup();
	    			yield return StartCoroutine(pressButton("MediumAttack", 0.1f));
	    		}
	    			

    			if (m_combat.currentAttack() == "AttackLight" || m_combat.currentAttack() == "AttackMedium")
	    		{
	    			yield return StartCoroutine(avoidHit());
	    		}
    		}

	    	// A reaction does not replace the attack: after it, the range check still runs in the
	    	// same pass.
	    	if (inRange())
	    	{
	    		yield return StartCoroutine(attack());
	    	}
			else
			{
				// wait one frame and check again.
				yield return null;
			}
	    	

	    }
    }


}
