/*
 * Drives one fighter's movement each frame: walking, crouching, neutral and forward jumps,
 * double-tap dashes, facing and keeping the fighter on the z = 0 plane. Update reads flags from
 * the CombatBehaviour on the same object, gates input on them, then calls TapCheck, ForceDistance,
 * JumpForward and Movement, and always runs Rotation and CorrectZ. The two fighters are linked
 * through Enemy, POwn and Pother, and the flag State.inverse, flipped by Rotation, decides which
 * input sign means forward or backward. Coroutines time the round intro and the jump cooldowns,
 * and iTween callbacks (resetDashBool, resetJump) end dashes and forward jumps.
 */
using UnityEngine;
using System.Collections;

public class PlayerBehaviour : MonoBehaviour 
{
	public GameObject Enemy;
	public bool debug = false;
	public int Direction = 0;
	public Transform POwn;
	public Transform Pother;
	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	public bool Player2 = false;
	public bool groundhit = false;
	public Vector3 PlayerDirection = Vector3.right;
	public bool crouching = false;
	public float margin = 0.7f;
	public float minPlayerDistance = 0.5f;
	public bool won = false;
	public bool dashing = false;
	public float jumpHeight = 5f;
	public float jumpTime = 2f;
	public float JumpDistance = 5.0f;
	public float Dashdistance = 2.5f;
	public bool dashBackPossible = true;
	public float minBlockingVolumeDist = 5f;
	Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Euler angles for a half turn about y, applied by Rotation when the fighter must face the
	/// other way.
	/// </summary>
	Vector3 turn = new Vector3(0,180,0);
	/// <summary>
	/// Vertical velocity kept from the last Movement call so gravity keeps adding up from frame to
	/// frame.
	/// </summary>
	float P1oldy = 0f;
	public Transform LeftCollider;
	public Transform RightCollider;
	private GameObject moveProxy; 
	private GameObject leftBlock;
	private GameObject rightBlock;
	public bool enableGravity = true;

	private Animations AnimationScript;
	private EffectHandler effect;
	private CombatBehaviour CombatBehaviour;
	private CamShake ShakeCam;
	private CameraBehaviour CamBehaviour;
	private State state;

	private bool myMenu = false;
	public string InputHorizontal;
	public string InputVertical;
	private Vector3 InputVector;
	private Vector3 WorldDirection;
	private bool punched = false;
	private bool blocking = false;
	private bool getsHit = false;
	public bool jumpOnce = false;
	private bool coolDown = false;
	private float distance;
	private float leftBorder;
	private float rightBorder;
	/// <summary>
	/// Seconds allowed between taps: while the stick is released, a count older than this is
	/// cleared.
	/// </summary>
	public float leeway = 0.3f;
	/// <summary>
	/// Tap counters wrap to 0 on reaching this value, so with 2 every second tap fires a dash and
	/// starts a new pair.
	/// </summary>
	private int maxtaps = 2;
	private float dashTime = 0f;
	private float oldRawInput = 0f;
	private int inputCounter = 0;
	private bool lastInput = false;
	private int tapCount = 0;
	private float lastTap = 0;
	private bool lastInput2 = false;
	private int tapCount2 = 0;
	private float lastTap2 = 0;

	/// <summary>
	/// Recomputed at the start of every Update; JumpForward returns at once when it is false.
	/// </summary>
	private bool jumpPossible = true;
	
	private bool groundedActive;

	private InputController input;


	void Awake () 
	{
		// Created once per fighter and not referenced again.
		moveProxy = new GameObject (); 
		leftBlock = GameObject.Find ("BlockingVolume Left");
		rightBlock = GameObject.Find ("BlockingVolume Right");
	}
	
	void Start () 
	{
		won = false;

		CamBehaviour = GameObject.Find("Main Camera").GetComponent<CameraBehaviour>();

		groundhit = true;
		effect = GetComponent<EffectHandler>();
		AnimationScript = GetComponent<Animations> ();
		CombatBehaviour = GetComponent<CombatBehaviour>();
		state = GetComponent<State> ();
		InputHorizontal = (transform.tag + " Horizontal");
		InputVertical = (transform.tag + " Vertical");
		ShakeCam = GameObject.Find("Main Camera").GetComponent<CamShake>();

		myMenu = GameObject.Find ("Main Camera").GetComponent<NewMenu> ().menu;

		LeftCollider = GameObject.Find ("BlockingVolume Left").transform;
		RightCollider = GameObject.Find ("BlockingVolume Right").transform;

		StartCoroutine(IntroP1(0.3f)); //Players starten beim Rundenwechsel immen in einer Idle-Animation

		input = GetComponent<InputController> ();
	}

	void Update () 
	{
		jumpPossible = true;		

		// Blocks forward jumps within 4 units of one blocking volume, the right one when inverse
		// is set and the left one otherwise.
		if(state.inverse)
		{
			if(Mathf.Abs(rightBlock.transform.position.x-transform.position.x) < 4f)
			{
				jumpPossible = false;				
			}
		}
		else
		{
			if(Mathf.Abs(leftBlock.transform.position.x-transform.position.x) < 4f)
			{
				jumpPossible = false;
			}
		}

		// Menu flag and combat flags are read again every frame so the checks below use this
		// frame's state.
		myMenu = GameObject.Find ("Main Camera").GetComponent<NewMenu> ().menu;
		punched = transform.GetComponent<CombatBehaviour>().punched;
		blocking = transform.GetComponent<CombatBehaviour>().block;
		getsHit = transform.GetComponent<CombatBehaviour>().getsHit;

		if(CombatBehaviour.allowInput && !myMenu && !CombatBehaviour.deathOnce && !CombatBehaviour.getsUp)
		{
			// Dashes are only checked when grounded, not jumping, and more than Dashdistance from
			// both blocking volumes, each measured from a point 1.5 units inside it.
			if(Vector3.Distance(this.transform.position, LeftCollider.position+new Vector3(1.5f,0f,0f)) > Dashdistance && Vector3.Distance(this.transform.position, RightCollider.position-new Vector3(1.5f,0f,0f)) > Dashdistance && groundhit == true && jumpOnce == false)	//dash and close jump
			{
				TapCheck(InputHorizontal);

				// The push-apart only runs while neither fighter is punching or in a forward jump.
				if(CombatBehaviour.punched == false && jumpOnce == false && Enemy.GetComponent<CombatBehaviour>().punched == false && Enemy.GetComponent<PlayerBehaviour>().jumpOnce == false)	//check distance if player hits other player with full speed
				{
					ForceDistance();
				}				
			}
			JumpForward ();
			Movement ();
		}
		// Rotation and CorrectZ run even while input is locked, so facing and depth stay correct
		// during hits and menus.
		Rotation ();

		CorrectZ ();		//Z-Achse reseten

		if (GetComponent<CharacterController> ().isGrounded) 
		{
			groundhit = true;
		}
	}
	
	/// <summary>
	/// Detects double taps on the horizontal axis, with one counter for each direction. Each
	/// counter goes up on the frame the stick is first pushed that way. On release it is cleared
	/// only if more than leeway seconds have passed since that press. Example with leeway 0.3:
	/// press at 1.0 s (count 1), release at 1.1 s (0.1 s, kept), press at 1.2 s (count 2), so a
	/// dash of Dashdistance takes 0.2 s and resetDashBool clears dashing. Player 1 and Player 2 use
	/// opposite input signs for the backward and forward dash.
	/// </summary>
	void TapCheck(string axis)
	{
		if(!crouching && !blocking && !getsHit)
		{
			if (transform.tag == "Player 1")
			{
				if(input.GetAxis(axis) < 0 && state.inverse || input.GetAxis(axis) > 0 && !state.inverse)
				{
					if(!lastInput)
					{
						lastTap = Time.time;
						lastInput = true;
						tapCount += 1;
						if(tapCount == 2 && dashBackPossible)   //Dash Backwards
						{
							AnimationScript.animationState = 11;
							dashing = true;
							if(state.inverse)
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x-Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
							else
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x+Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
						}
						if(tapCount == maxtaps)
						{
							tapCount = 0;
						}
					}
				}
				else
				{
					lastInput = false;
					if(Time.time-lastTap>leeway)
					{
						tapCount = 0;
					}
				}

				
				if(input.GetAxis(axis) > 0 && state.inverse || input.GetAxis(axis) < 0 && !state.inverse)
				{
					if(!lastInput2)
					{
						lastTap2 = Time.time;
						lastInput2 = true;
						tapCount2 += 1;
						// The forward dash also needs more than Dashdistance + 0.8 between the
						// fighters, 3.3 with the defaults, so it cannot end inside the opponent.
						if(tapCount2 == 2 && Getdistance() > Dashdistance + 0.8f)		//Dash Forwards + check if not too close on player
						{
							dashing = true;
							AnimationScript.animationState = 11;
							if(state.inverse)
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x+Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
							else
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x-Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
						}
						if(tapCount2 == maxtaps)
						{
							tapCount2 = 0;
						}
					}
				}
				else
				{
					lastInput2 = false;
					if(Time.time-lastTap2>leeway)
					{
						tapCount2 = 0;
					}
				}
			}

			if (transform.tag == "Player 2")
			{
				if(input.GetAxis(axis) < 0 && state.inverse || input.GetAxis(axis) > 0 && !state.inverse)
				{
					if(!lastInput)
					{
						lastTap = Time.time;
						lastInput = true;
						tapCount += 1;

						if(tapCount == 2 && Getdistance() > Dashdistance + 0.8f)		//Dash Forwards + check if not too close on player
						{
							AnimationScript.animationState = 11;
							dashing = true;
							if(state.inverse)
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x+Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
							else
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x-Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
						}
	
						if(tapCount == maxtaps)
						{
							tapCount = 0;
						}
					}
				}
				else
				{
					lastInput = false;
					if(Time.time-lastTap>leeway)
					{
						tapCount = 0;
					}
				}
				
				if(input.GetAxis(axis) > 0 && state.inverse || input.GetAxis(axis) < 0 && !state.inverse)
				{
					if(!lastInput2)
					{
						lastTap2 = Time.time;
						lastInput2 = true;
						tapCount2 += 1;
						if(tapCount2 == 2 && dashBackPossible)	//Dash Backwards
						{
							dashing = true;
							AnimationScript.animationState = 11;
							if(state.inverse)
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x-Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
							else
							{
							iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x+Dashdistance, "time",0.2f, "easetype","linear", "oncomplete", "resetDashBool"));
							}
						}
						if(tapCount2 == maxtaps)
						{
							tapCount2 = 0;
						}
					}
				}
				else
				{
					lastInput2 = false;
					if(Time.time-lastTap2>leeway)
					{
						tapCount2 = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Called by iTween through the "oncomplete" name when a dash tween ends; the name must match
	/// that string.
	/// </summary>
	public void resetDashBool()
	{
		dashing = false;
	}

	void DashTimer()
	{
		if(Time.time > dashTime)
		{
			inputCounter *= 0;	//reset input counter
			dashTime = Time.time;	//reset time for input check	
		}
	}

	/// <summary>
	/// Straight-line distance between the two fighters' transforms, used by the dash, push-apart
	/// and walk checks.
	/// </summary>
	public float Getdistance()
	{
		return(Vector3.Distance(POwn.transform.position,Pother.transform.position));
	}

	/// <summary>
	/// When the fighters are closer than 0.8, moves this one away from the other by 0.8 minus half
	/// the gap over 0.1 s. Example: a gap of 0.6 gives an offset of 0.8 − 0.3 = 0.5. The sign of
	/// the move follows inverse.
	/// </summary>
	void ForceDistance()
	{
		float distanceOffset = 0f;

		if(Getdistance() < 0.8f)
		{
			distanceOffset = 0.8f - Getdistance()/2; 
			if(state.inverse)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x-distanceOffset, "time",0.1f, "easetype","linear"));
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash("x",transform.position.x+distanceOffset, "time",0.1f, "easetype","linear"));
			}
		}
	}

	void CorrectZ()
	{
		if(transform.position.z != 0)
		{
			if (debug)
			{
				Debug.Log("Zkorigiert");
			}
			Vector3 tempPos = transform.position;
			tempPos.z = 0;
			transform.position = tempPos;
		}
	}

	/// <summary>
	/// Landing only counts on an object named "Floor" while groundhit is still false, so the dust,
	/// shake and sound 12 fire once per landing.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit) 
	{
        if (hit.transform.name == "Floor" && groundhit == false && !CombatBehaviour.getsUp)
		{ 
			groundhit = true;
			CombatBehaviour.attackPressedOnce = false;		//set forbidden state to false

			CombatBehaviour.punched = false;
			AnimationScript.animationState = Animations.idle;		    //reset animation state to stop after landing 

			ShakeCam.LandingShake(POwn.name);
			effect.landingdust ();
			effect.PlaySound(12);
		}
	}

	/// <summary>
	/// Works out the horizontal walk velocity from input, slows it when the input points against
	/// the facing, and stops it inside 1.5 units of the opponent. It picks the walk or idle
	/// animation, starts a neutral jump, handles crouching, applies gravity and moves the
	/// CharacterController. The camera viewport edges at the fighter's depth, minus margin, bound
	/// the position.
	/// </summary>
	void Movement()
	{
		distance = (transform.position - Camera.main.transform.position).z;
		leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance)).x;
		rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance)).x;

		CharacterController controller = GetComponent<CharacterController>();

		if(!CamBehaviour.cutscene)
		{
			if(!CombatBehaviour.block && !CombatBehaviour.punched && !CombatBehaviour.getsHit && groundhit && !crouching && !CombatBehaviour.getsHitUltra)	//nur bewegung erlauben, wenn nicht geblockt wird
			{
				if(Player2)
				{
					// Player2 reverses the sign of the input so that its left and right match the
					// world axis.
					InputVector = new Vector3(input.GetAxis(InputHorizontal),0,0) * -1; //check direction of input (for V2 important because of other Camera Angle)
				}
				else
				{
					InputVector = new Vector3(input.GetAxis(InputHorizontal),0,0); //check direction of input (for V2 important because of other Camera Angle)
				}
				WorldDirection = transform.TransformDirection (PlayerDirection);
				
				if (debug)
				{
					Debug.Log ("Input: "+InputVector);
					Debug.Log ("World: "+WorldDirection);
				}
				
				// A negative dot product means the input points away from the facing direction, so
				// the fighter walks backward at 30% speed.
				if (Vector3.Dot (InputVector, WorldDirection) < 0) 
				{
					moveDirection = InputVector * 0.3f;

					if(input.GetAxis(InputHorizontal) != 0 && !punched && !blocking && enableGravity)
					{
						AnimationScript.animationState = Animations.walkBack;
					}
				} 					 
				else 
				{
					moveDirection = InputVector;

					if(Getdistance() < 1.5f)
					{
						moveDirection *= 0;
					}

					if(input.GetAxis(InputHorizontal) != 0 && !punched && !blocking && enableGravity)
					{
						AnimationScript.animationState = Animations.walkForward;
					} 
				}
				if(input.GetAxis(InputHorizontal) == 0 && !punched && !getsHit && !jumpOnce && controller.isGrounded && !CombatBehaviour.getsUp && !crouching && !CombatBehaviour.deathOnce && !Enemy.GetComponent<CombatBehaviour>().performingUltra)
				{
					AnimationScript.animationState = Animations.idle;
				}

				//linken und rechten Rand im Viewport als Begrenzung			
				if(transform.position.x > leftBorder+margin && transform.position.x < rightBorder-margin)
				{
					moveDirection *= speed;
					moveDirection.y = P1oldy;			//y-Wert bleibt durch das *= 0.3 bei der Rueckwaertsbewegung zurueck und addiert noch die G-Komponente auf -10
				}
				else
				{
					// Outside the allowed band the x position is clamped back inside it and
					// moveDirection is not scaled by speed this frame.
					transform.position = new Vector3(Mathf.Clamp(transform.position.x, leftBorder+margin, rightBorder-margin), transform.position.y, transform.position.z);
				}

				if (controller.isGrounded && !coolDown && !punched && !blocking && !dashing && input.GetAxis(InputVertical) > 0.6f)
				{	
					// A neutral jump needs the vertical axis above 0.6 and the horizontal axis
					// within ±0.3. Diagonal input goes to JumpForward instead.
					if(input.GetAxis(InputHorizontal) < 0.3f && input.GetAxis(InputHorizontal) > -0.3f)
					{
						groundhit = false;
						coolDown = true;
						transform.GetComponent<EffectHandler>().landingdust ();

						effect.PlaySound(2);
						AnimationScript.animationState = Animations.jump;
						moveDirection.y = jumpSpeed;
						// jumpOnce and coolDown stay set for 2 s, which blocks another jump and
						// the dash checks until then.
						StartCoroutine(CoolDown(2f));	
					}
				}
			}
			else
			{
				// While blocking, punching or hit, only the horizontal part is stopped, so
				// vertical velocity and gravity still apply.
				moveDirection.x *= 0;
			}
		
			if(input.GetAxis (InputVertical) < 0 && !punched && !getsHit && !dashing) //Ducking
			{
				crouching = true;
				AnimationScript.animationState = Animations.crouch;
			}
			else if(input.GetAxis(InputVertical) >= 0)
			{
				CombatBehaviour.blockCrouch = false;
				crouching = false;
			}
	
			if(enableGravity)
			{
				moveDirection.y -= gravity * Time.deltaTime;
			}

			controller.Move(moveDirection * Time.deltaTime);
			// Stored after gravity so that the next frame starts from this vertical speed.
			P1oldy = moveDirection.y;
		}
	}

	/// <summary>
	/// The opponent lying on the negative local x side means it is behind, so the fighter turns
	/// 180° and inverse is flipped. After the turn the opponent is in front again, which stops a
	/// second flip on the next frame.
	/// </summary>
	void Rotation()
	{
		//wenn man hinter den Gegner läuft, soll man sich drehen 
		if (transform.InverseTransformPoint(Pother.position).x < 0) 
		{
			POwn.transform.Rotate(turn);
			GetComponent<State>().inverse = !GetComponent<State>().inverse;
		}
	}

	/// <summary>
	/// Starts a diagonal forward jump when the stick points up and toward the opponent, the
	/// direction depending on tag and inverse. It needs the opponent's pushBackPossible flag, the
	/// fighter grounded, and no jump, cooldown or dash running. Gravity and the collider are
	/// switched off for the arc.
	/// </summary>
	void JumpForward()
	{
		Vector3 current = transform.position;

		if(!jumpPossible)
		{
			return;
		}

		if(Enemy.GetComponent<CombatBehaviour>().pushBackPossible == true)
		{
			if((transform.tag == "Player 1" 
				&& (input.GetAxis(InputHorizontal) > 0.5f && input.GetAxis(InputVertical) > 0.5f && state.inverse
				|| input.GetAxis(InputHorizontal) < -0f && input.GetAxis(InputVertical) > 0.5f && !state.inverse))
			|| (transform.tag == "Player 2"
				&& (input.GetAxis(InputHorizontal) < 0f && input.GetAxis(InputVertical) > 0.5f && state.inverse
				|| input.GetAxis(InputHorizontal) > 0f && input.GetAxis(InputVertical) > 0.5f && !state.inverse)))
			{
				if(!jumpOnce && !coolDown && transform.GetComponent<CharacterController>().isGrounded && !dashing)
				{
					CombatBehaviour.attackPressedOnce = true;	//set forbidden state to true
					enableGravity = false;

					jumpOnce = true;
					groundhit = false;
					coolDown = true;
					GetComponent<CharacterController>().collider.enabled = false; 
					StartCoroutine(WaitJumpForward(jumpTime));

					AnimationScript.animationState = Animations.jump; 

					// JumpDistance keeps its size but takes its sign from the facing: negative
					// when not inverse, positive when inverse. Example: 5 from x = 2 facing not
					// inverse lands at −3.
					if(transform.GetComponent<State>().inverse == false)
					{
						if(JumpDistance > 0)
						{
							JumpDistance *= -1;
						}
					}
					else
					{
						if(JumpDistance < 0)
						{
							JumpDistance *= -1;
						}
					}

					Vector3 jumpDest = new Vector3(current.x +JumpDistance, current.y, current.z);
					// A landing point within 0.5 of the enemy is shortened to 70% of the distance.
					if(Vector3.Distance(jumpDest, Enemy.transform.position) < 0.5f)
					{
						Debug.Log ("corrected Jump");
						jumpDest = new Vector3(current.x +(0.7f*JumpDistance), current.y, current.z);
					}
					//Vorwärtssprung

					iTween.MoveBy(transform.Find(AnimationScript.playerName).gameObject,iTween.Hash("y",jumpHeight,"time",jumpTime/2,"easeType",iTween.EaseType.easeInOutCubic)); //Jump up
					// The child named playerName rises by jumpHeight in the first half of jumpTime
					// and drops back in the second half. The root moves sideways linearly over the
					// full jumpTime, and resetJump runs when it ends.
					iTween.MoveBy(transform.Find(AnimationScript.playerName).gameObject,iTween.Hash("y",-jumpHeight,"time",jumpTime/2, "delay",jumpTime/2,"easeType",iTween.EaseType.easeInCubic)); //Jump Down
					iTween.MoveTo(gameObject, iTween.Hash("x",jumpDest.x, "time",jumpTime, "easeType",iTween.EaseType.linear,"oncomplete","resetJump")); //Horizontal Move
				}
			}
		}
	}

	/// <summary>
	/// Ends a forward jump: gives back gravity, the collider and attack input, sets the landing
	/// state and effects, and starts a 0.5 s cooldown. The idle animation is skipped when health is
	/// 0 or less.
	/// </summary>
	void resetJump()
	{
		CombatBehaviour.attackPressedOnce = false;		//set forbidden state to false
		enableGravity = true;
		GetComponent<CharacterController>().collider.enabled = true; 
		groundhit = true;
		CombatBehaviour.punched = false;
		if(state.health > 0)
		{
			AnimationScript.animationState = Animations.idle;
		}
		ShakeCam.LandingShake(POwn.name);
		transform.GetComponent<EffectHandler>().landingdust ();		//Dust after Jump

		effect.PlaySound(12);
		StartCoroutine(CoolDown(0.5f));
	}

	/// <summary>
	/// Only Player 1 starts the intro sequence, 0.3 s after Start. It plays animation state 14,
	/// marked as the intro, and schedules the enemy's intro to begin one intro length minus 0.1 s
	/// later, so the two intros play one after the other. Blocking is off during each fighter's
	/// intro.
	/// </summary>
	IEnumerator IntroP1(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (transform.tag == "Player 1")
		{
			CombatBehaviour.blockingPossible = false;
			AnimationScript.animationState = 14;       //intro starten

			effect.PlaySound(7);

			Enemy.GetComponent<PlayerBehaviour>().StartCoroutine(Enemy.GetComponent<PlayerBehaviour>().Player2Intro(AnimationScript.animIntro.length - 0.1f));
			StartCoroutine(Intro(AnimationScript.animIntro.length - 0.1f));
		}
	}

	IEnumerator Player2Intro(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		AnimationScript.animationState = 14;       //intro starten
		effect.PlaySound(7);
		CombatBehaviour.blockingPossible = false;
		StartCoroutine(Intro(AnimationScript.animIntro.length - 0.1f));
	}

	/// <summary>
	/// Clears both jump locks, ending every cooldown started by a neutral jump (2 s) or a forward
	/// jump landing (0.5 s).
	/// </summary>
	IEnumerator CoolDown(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		jumpOnce = false;
		coolDown = false;
	}

	IEnumerator Intro(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		AnimationScript.animationState = Animations.idle;
		CombatBehaviour.blockingPossible = true;
	}

	/// <summary>
	/// Clears attackPressedOnce after jumpTime, also cleared by resetJump when the horizontal tween
	/// ends.
	/// </summary>
	IEnumerator WaitJumpForward(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		CombatBehaviour.attackPressedOnce = false;		 
	}

}
