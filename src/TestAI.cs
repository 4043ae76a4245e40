/*
 * Loops forever through a fixed script, each step finishing before the next starts: a light attack
 * held one second, a jump, one second moving each horizontal way, a one-second crouch, then a dash
 * each way one second apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TestAI : AIController
{
    public new void Start() 
    { 
        base.Start();
        StartCoroutine(run());
    }

    IEnumerator run()
    {
    	while (true)
    	{
	    	yield return StartCoroutine(pressButton("LightAttack", 1.0f));

	    	yield return StartCoroutine(jump());

	    	move(1);
	    	yield return new WaitForSeconds(1);
	    	move(-1);
	    	yield return new WaitForSeconds(1);
	    	move(0);

	    	crouch();
	    	yield return new WaitForSeconds(1);
	    	standup();

	    	yield return StartCoroutine(dash(1));
	    	yield return new WaitForSeconds(1);
	    	yield return StartCoroutine(dash(-1));

	        yield return null;
	    }
    }
}
