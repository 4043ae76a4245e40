/*
 * Runs one fighter's combat. Each frame Update reads this fighter's inputs and, unless a menu,
 * death, get-up, jump or ultra is in progress, starts normal attacks, blocks and crouch blocks
 * through an AttackManager that holds the registered attack animations. A landed hit goes through
 * Hit, which takes damage and ultra gain from State, checks the enemy's block flags and calls
 * GotHit or GotHitBlock on the enemy's own CombatBehaviour. The two fighters share state by
 * writing each other's public flags, such as block, allowInput, blockingPossible and
 * getUpPossible, directly. Ultra attacks chain timed coroutines and iTween callbacks that dash to
 * a snap point on the enemy, and DecreaseHealth or CheckDeath end the round through the game
 * controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start needs Animations, EffectHandler, PlayerBehaviour, State and InputController on the same
/// object, a child named by AnimMesh that has an Animation component, and an Enemy that carries its
/// own CombatBehaviour.
/// </summary>
public class CombatBehaviour : MonoBehaviour {
	
	//Spiel Variables
	public bool blockingPossible = true;
	/// <summary>
	/// ReplayAnims on the other fighter reads this; when it is false, this fighter is not pushed
	/// back after a hit.
	/// </summary>
	public bool pushBackPossible = true;
	/// <summary>
	/// Gates only Attack, so Block and BlockCrouch still run while it is false. Ultra 2 clears it
	/// on both fighters.
	/// </summary>
	public bool allowInput = true;	
	/// <summary>
	/// Name of the child that carries the Animation component; AttackManager and attemptStop both
	/// look up clips on it.
	/// </summary>
	private string AnimMesh = "Body";		
	/// <summary>
	/// The opposing fighter. Almost every reaction is applied by calling into its CombatBehaviour.
	/// </summary>
	public GameObject Enemy;

	//Physics Variables
	public float lerpTime = 0.5f;
	
	//Ultra Variables
	public string UltraStuf = "==== Ultra Stuff ====";
	/// <summary>
	/// Longest dash an ultra makes. When the enemy is farther away, the fighter moves only this far
	/// toward it instead of reaching the snap point.
	/// </summary>
	public float maxUltraDistance = 8f;
	/// <summary>
	/// Ultra gained per landed hit and per hit taken, each scaled by the multiplier that Hit
	/// chooses, 1 or 2. For example, a medium hit gives the attacker 6 × 2 = 12 and the defender 10
	/// × 2 = 20.
	/// </summary>
	public float ultraGainHit = 6;
	public float ultraGainGotHit = 10;
	public float ultraCostHeavy = 40;
	/// <summary>
	/// Start overwrites both snap points with the enemy's children SnapPoint and SnapPoint2, which
	/// are the dash targets of ultra 1 and ultra 2.
	/// </summary>
	public GameObject SnapPoint;
	public GameObject SnapPoint2;
	
	public string Lerps = "==== Attack Lerps ===";
	/// <summary>
	/// Added to every push-back distance in ReplayAnims, on top of the lerpDistance passed in.
	/// </summary>
	public float AttackLerp = 0.1f; 
	/// <summary>
	/// Forward step along x that each attack takes when the fighters are more than 1.5 apart.
	/// </summary>
	public float AttackLerpLigtht = 0.1f;
	public float AttackLerpMedium = 0.1f;
	public float AttackLerpHeavy = 0.2f;
	public float AttacklerpCrouchLight = 0.1f;
    public float AttackLerpCrouchMedium = 0.1f;
	public float AttackLerpCrouchHeavy = 0.2f;
	
	public float UltraWaitTime = 0.5f; //Time the Character waits for the Ultra Animation before attacking. Notes the Lerping as well.

	//Aninmationen
	public bool block;
	/// <summary>
	/// Crouching counterpart of block. The enemy's Hit reads both flags to decide whether a hit is
	/// blocked.
	/// </summary>
	public bool blockCrouch;
	/// <summary>
	/// Attack schedules a HackyHit only when this is set, and CastAttackRay needs it too. Ultra
	/// dash starts set it; waitTime, waitTimeBlock and blocking clear it.
	/// </summary>
	public bool punched = false;
	public bool getsHit = false;
	public bool player2;	
	public bool debug;
	/// <summary>
	/// Latch that lets one hit per attack through NotifyCollision and the HackyHit path.
	/// NotifyCollisionExit reopens it only during an ultra.
	/// </summary>
	public bool once;
	public bool usesFeet = false;
	public bool performingUltra = false;
	public bool performingUltra2 = false;
	public bool getsHitUltra = false;
	public bool crouchingAttack = false;
	/// <summary>
	/// Set when death handling starts so DecreaseHealth and CheckDeath do not run it twice, and it
	/// stops Update. waitTimeAfterDeath clears it.
	/// </summary>
	public bool deathOnce = false;
	
	/// <summary>
	/// Keeps Attack from starting anything until it is cleared, for example by waitTimeBlock.
	/// </summary>
	public bool attackPressedOnce = false;
	public bool getsUp = false;
	/// <summary>
	/// Set on the victim when an ultra lands unblocked. CheckDeath then plays the get-up sequence
	/// if the victim survived.
	/// </summary>
	public bool getUpPossible = false;
	
	public AnimationClip lightAttack;
	public AnimationClip mediumAttack;
	public AnimationClip heavyAttack;
	public AnimationClip Ultra1Attack;
	public AnimationClip Ultra2Attack;
	public AnimationClip blockAttack;
	public AnimationClip airAttack;

	public AnimationClip crouchLightAttack;
	public AnimationClip crouchMediumAttack;
	public AnimationClip crouchHeavyAttack;
	public AnimationClip crouchAttackBlock;
	
	public AnimationClip animUltra1GetsHit;

	public bool stabObjects = false;
	
	/// <summary>
	/// StabScript components under the Level object, or an empty array when stabObjects is off, so
	/// RandomStab never needs a null check.
	/// </summary>
	private StabScript[] StabArray;
	
	public string characterName;
	public float Punchcooldown;

	/// <summary>
	/// animationState is written both with named constants and with raw numbers.
	/// </summary>
	public Animations AnimationScript;
	
	
	//Collider Array
	public GameObject attackbox1;
	/// <summary>
	/// Ray origins for CastAttackRay: attackbox1 pairs with ray1Length and attackbox2 with
	/// ray2Length.
	/// </summary>
	public GameObject attackbox2;
	public bool rayHit;
	public float ray1Length = 0.2f;
	public float ray2Length = 0.2f;
	
	//Attack Collison Scripts	
	private AttackManager AttackManager;

	//Private Variables
	private GameObject self;
	private EffectHandler effect;
	private PlayerBehaviour PlayerBehaviour;
	private GameControllerScript GlobalGameController;
	private CamShake ShakeCam;
	private UltraBar ultraBar;
	private CameraBehaviour CamBehaviour;
	/// <summary>
	/// Holds health, ultra, damage values and the inverse flag. Every step and push in this class
	/// uses that flag to choose the sign of x.
	/// </summary>
	private State state;
	private RaycastHit hit;
	
	/// <summary>
	/// Camera path anchors for SetCamPath and setWinningCamPath. The Inverse variants apply when
	/// state.inverse is set.
	/// </summary>
	private Transform lookPoint;
	private Transform movePoint;
	private Transform movePointInverse;
	private Transform movePointWin;
	private Transform movePointWinInverse;	
	
	// Collision Position -> Needed for all attackSounds.
	public Vector3 CollisionPoint;
	
	//Input names
	private string InputBlock;
	/// <summary>
	/// Input names are built in Start as the object's tag plus a suffix, so the two fighters read
	/// different buttons.
	/// </summary>
	private string InputLightAttack;
	private string InputMediumAttack;
	private string InputHeavyAttack;
	private string InputUltra1Attack;
	private string InputUltra2Attack;
	private string InputAirAttack;
	private string InputAttackCrouchLight;
	private string InputAttackCrouchMedium;
	private string InputAttackCrouchBlock;
	private string InputAttackCrouchHeavy;
	/// <summary>
	/// Not a player button. The enemy's ultra 2 presses it on this fighter's AttackManager to play
	/// the reaction clip.
	/// </summary>
	private string Ultra1GetsHit;
	/// <summary>
	/// Damage key that HackyHit hands to Hit. It must match a case in Hit's switch; otherwise the
	/// hit does 0 damage with multiplier 1.
	/// </summary>
	private string lastButtonPress;
	private bool myMenu;
	private float lerpStartTime;

	/// <summary>
	/// Spawn positions taken in Start. Their y values snap both fighters back to the ground on
	/// ultra 2 and at death.
	/// </summary>
	Vector3 SelfPos,EnemyPos;
	string playing;
	string NameHelper;

    // Input
    private InputController input;

	// Use this for initialization
	void Start () {
		
		CameraFade.StartAlphaFade( Color.black, true, 0.5f, 0 );
		
		if(stabObjects) {
			StabArray = GameObject.Find("Level").GetComponentsInChildren<StabScript>();
		} else {
			StabArray = new StabScript[0];
		}
		
		GlobalGameController = GameControllerScript.GetInstance().GetComponent<GameControllerScript>();	
		AnimationScript = GetComponent<Animations>();	
		effect = GetComponent<EffectHandler>();
		PlayerBehaviour = GetComponent<PlayerBehaviour>();
		state = GetComponent<State>();
		
		//Kamera
		ShakeCam = GameObject.Find("Main Camera").GetComponent<CamShake>();
		ultraBar = GameObject.Find("Main Camera").GetComponent<UltraBar>();
		CamBehaviour = GameObject.Find("Main Camera").GetComponent<CameraBehaviour>();
		// These five children must exist under this fighter; FindChild returns null for a missing
		// one and the .transform access then throws.
		lookPoint = transform.FindChild("LookPoint").transform;
		movePoint = transform.FindChild("MovePoint").transform;
		movePointInverse = transform.FindChild("MovePointInverse").transform;
		movePointWin = transform.FindChild("MovePointWin").transform;
		movePointWinInverse = transform.FindChild("MovePointWinInverse").transform;
		// Update re-reads myMenu every frame; this first read only seeds it.
		myMenu = GameObject.Find("Main Camera").GetComponent<NewMenu>().menu;
	
		SnapPoint = Enemy.transform.FindChild("SnapPoint").gameObject;
	
		//Components
		InputBlock = transform.tag + " Block";
		InputLightAttack = transform.tag + " LightAttack";
		InputMediumAttack = transform.tag + " MediumAttack";
		InputHeavyAttack = transform.tag + " HeavyAttack";
		InputUltra1Attack = transform.tag + " Ultra1Attack";
		InputUltra2Attack = transform.tag + " Ultra2Attack";
		InputAirAttack = transform.tag + " AirAttack";
		InputAttackCrouchLight = transform.tag +  " AttackCrouchLight";
		InputAttackCrouchMedium = transform.tag +  " AttackCrouchMedium";
		InputAttackCrouchBlock = transform.tag + " AttackCrouchBlock";
		InputAttackCrouchHeavy = transform.tag + " AttackCrouchHeavy";
		Ultra1GetsHit = transform.tag + " AttackUltra1GetsHit";
		
		// Each attack is registered under the input name that Attack, Block and the ultra code
		// later pass to ButtonPressed.
		AttackManager = new AttackManager(gameObject, AnimMesh);
		AttackManager.RegisterAttack(new AttackLight(InputLightAttack, new AttackAnimation(lightAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackAir(InputAirAttack, new AttackAnimation(airAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackMedium(InputMediumAttack, new AttackAnimation(mediumAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackHeavy(InputHeavyAttack, new AttackAnimation(heavyAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackUltra(InputUltra1Attack, new AttackAnimation(Ultra1Attack, 0.1f), usesFeet));
		// The reaction clip takes no usesFeet argument, and the enemy triggers it, not this
		// fighter's input.
		AttackManager.RegisterAttack(new AttackUltra1GetsHit(Ultra1GetsHit, new AttackAnimation(animUltra1GetsHit, 0.1f)));
		AttackManager.RegisterAttack(new AttackUltra2(InputUltra2Attack, new AttackAnimation(Ultra2Attack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackBlock(InputBlock, new AttackAnimation(blockAttack, 0.1f)));
		AttackManager.RegisterAttack(new AttackCrouchLight(InputAttackCrouchLight,  new AttackAnimation(crouchLightAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackCrouchMedium(InputAttackCrouchMedium, new AttackAnimation(crouchMediumAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackCrouchHeavy(InputAttackCrouchHeavy, new AttackAnimation(crouchHeavyAttack, 0.1f), usesFeet));
		AttackManager.RegisterAttack(new AttackBlockCrouch(InputAttackCrouchBlock, new AttackAnimation(crouchAttackBlock, 0.1f)));
		
		SelfPos = this.transform.position;
		EnemyPos = Enemy.transform.position;
		self = transform.Find(AnimMesh).gameObject;
		// SnapPoint is looked up again here, together with SnapPoint2; both come from the enemy's
		// hierarchy.
		SnapPoint = Enemy.transform.FindChild("SnapPoint").gameObject;
		SnapPoint2 = Enemy.transform.FindChild("SnapPoint2").gameObject;
        input = GetComponent<InputController>();
		
		// NameHelper picks the ultra 2 voice sound in Attack. Only the exact tag "Player 1" takes
		// player 1's character; any other tag takes player 2's.
		if(transform.tag == "Player 1") {
			NameHelper =  GameObject.Find("Level").GetComponent<Level>().player1Character.name;
		} else {
			NameHelper = GameObject.Find("Level").GetComponent<Level>().player2Character.name;
		}
		
		}
	

    // Update
    void Update () {
		
		// Looked up by name each frame, so a menu opened mid-round stops input on the next frame.
		myMenu = GameObject.Find("Main Camera").GetComponent<NewMenu>().menu;
        //Calls the Attacks Functions
		if(myMenu == false && deathOnce == false && getsUp == false && PlayerBehaviour.jumpOnce == false && performingUltra == false && performingUltra2 == false) {
			// Attacks need the vertical axis below 0.1, ground contact and no camera cutscene.
			// Holding up suppresses attacks, while down and neutral let them pass. Block and
			// BlockCrouch run regardless of these conditions.
			if(allowInput && input.GetAxis(PlayerBehaviour.InputVertical) < 0.1f && PlayerBehaviour.groundhit && CamBehaviour.cutscene == false) {
				Attack();
			}
			Block();
			BlockCrouch();
		}
	}
	
	//Die Ultra Attacke. Prueft die Distanz und bewegt den Charakter in gerader Line bis zum Gegner
	void UltraAttack1() {

		// Dash time is distance divided by 8. For example, a distance of 4 gives a 0.5 s move, and
		// a distance of 12 capped to an 8-unit move takes 1.5 s.
		var time = PlayerBehaviour.Getdistance() / 8;
		// Half the maximum gauge is spent up front, matching the half-gauge check in Attack.
		state.ultra -= state.maxUltra / 2;
	    
	    // Within range, the fighter lands on the enemy's SnapPoint. Otherwise it moves
	    // maxUltraDistance toward the enemy, +x when inverse and -x when not, and still starts the
	    // attack on arrival.
	    if(PlayerBehaviour.Getdistance() < maxUltraDistance) {
	        iTween.MoveTo(gameObject,iTween.Hash(
	               "x",SnapPoint.transform.position.x,
	               "time",time,
	               "easetype","linear",
				   "onstart","startUltra1",
	               "oncomplete","startUltraAttack1"
	        ));
	    }
	    else {
			if(state.inverse) {
				iTween.MoveTo(gameObject,iTween.Hash(
					   "x",transform.position.x + maxUltraDistance,
					   "time",time,
					   "easetype","linear",
					   "onstart","startUltra1",
	               	   "oncomplete","startUltraAttack1"
				));
			} else {
				iTween.MoveTo(gameObject,iTween.Hash(
					   "x",transform.position.x - maxUltraDistance,
					   "time",time,
					   "easetype","linear",
					   "onstart","startUltra1",
				           "oncomplete","startUltraAttack1"
				));	
			}
	    }
	}
	
	/// <summary>
	/// iTween calls this onstart callback by name, so its name must match the string in the MoveTo
	/// hash.
	/// </summary>
	void startUltra1() {
		punched = true;
		AnimationScript.animationState = 12;
	}
	
	/// <summary>
	/// iTween oncomplete callback. The enemy's block is judged only on arrival, so a block raised
	/// during the dash still counts. An unblocked hit allows a later get-up and turns off the
	/// enemy's blocking.
	/// </summary>
	void startUltraAttack1() {
		
		if(CheckBlock()) {
			Enemy.GetComponent<CombatBehaviour>().block = true;
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = false;
		}
		else {
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = true;
			Enemy.GetComponent<CombatBehaviour>().blockingPossible = false;
		}
		
		performingUltra = true;
		AnimationScript.animationState = Animations.attack;
		AttackManager.ButtonPressed(InputUltra1Attack);
	}
	
	//Sets the CamPath
	void SetCamPath() {
		if(state.inverse) {
			CamBehaviour.SetPaths(movePointInverse, lookPoint);
		} else {
			CamBehaviour.SetPaths(movePoint, lookPoint);
		}
	}
	
	//Sets the Camerapath on Winning
	public void setWinningCamPath() {
		if(state.inverse) {
			CamBehaviour.SetWinningPaths(movePointWinInverse, lookPoint);
		} else {
			CamBehaviour.SetWinningPaths(movePointWin, lookPoint);
		}
	}
	
	//Die Ultra Attacke 2; nutzt die Cameraview und bewegt den Charakter.
	void UltraAttack2() {	
		// The cutscene flag lives on the shared camera, so it stops both fighters' Update from
		// calling Attack.
		SetCamPath();
		CamBehaviour.cutscene = true;		
		// The full gauge is spent, matching the full-gauge check in Attack.
		state.ultra -= state.maxUltra;	
		// WaitCam starts the taunt; afterward waitForUltraTaunt starts the dash, which ends in
		// startUltraAttack2.
		StartCoroutine(WaitCam(0f));	
	}
	
	void startUltra2() {
		punched = true;
		AnimationScript.animationState = 12;
	}
	
	//Starts the Uktra Attack, hori und vert. Prueft auf die Blockings der Gegners und faehrt die Animationen ab.
	//Es werden wiederholte Hits generiert, der Erste startet nach Delay.
	//Die Hits spielen die Sounds zu den Attackframes ab.
	void startUltraAttack2() {
		//Stuff für den Block
		if(CheckBlock()) {
			Enemy.GetComponent<CombatBehaviour>().block = true;	
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = false;
		}
		else {
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = true;	
			Enemy.GetComponent<CombatBehaviour>().blockingPossible = false;
		}
		performingUltra = true;
		AnimationScript.animationState = Animations.attack;
		// The enemy's Hitbox collider is turned off while the volley runs.
		Enemy.transform.FindChild("Hitbox").collider.enabled = false;
		// Hit timing depends on the side. As Player 2, hits start at 0.8 s, repeat every 1.1 s and
		// stop 1.5 s before the clip ends. Otherwise they start at 0.4 s, repeat every 0.8 s and
		// stop 2 s before the end. For example, a 5 s clip as Player 1 gives hits at 0.4, 1.2, 2.0
		// and 2.8 s before the stop at 3 s.
		if(transform.tag == "Player 2") {
			StartCoroutine(ultra2StopInvoke(Ultra2Attack.length - 1.5f));
			InvokeRepeating("HitUltra2", 0.8f, 1.1f);
		} else {
			StartCoroutine(ultra2StopInvoke(Ultra2Attack.length - 2f));
			InvokeRepeating("HitUltra2", 0.4f, 0.8f);
		}
		Enemy.GetComponent<CombatBehaviour>().blockingPossible = false;
		AttackManager.ButtonPressed(InputUltra2Attack);
		// The enemy plays its reaction clip, and its CheckDeath runs 0.1 s before that clip ends,
		// which either ends the round or starts the get-up.
		Enemy.GetComponent<CombatBehaviour>().AttackManager.ButtonPressed(Enemy.GetComponent<CombatBehaviour>().Ultra1GetsHit);
		StartCoroutine(Enemy.GetComponent<CombatBehaviour>().WaitForDeathCheck(Enemy.GetComponent<CombatBehaviour>().animUltra1GetsHit.length - 0.1f));
	}
	
	//Faengt die Blockings der Enemy ab.
	bool CheckBlock() {
		// Reads only the enemy's standing block flag; a crouch block does not count here.
		if(Enemy.GetComponent<CombatBehaviour>().block) 
			return true;
		else
			return false;
	}
	
	//Resettet einige Bools fuer die Ultra Attacken
	IEnumerator ResetBoolsFromAttack(float seconds) {
		// Input and blocking are restored only when an ultra was in progress, while the attack
		// latches are cleared in every case.
		yield return new WaitForSeconds(seconds);

		if(performingUltra) {
			allowInput = true;
			blockingPossible = true;
		}
		attackPressedOnce = false;
		punched = false;
		once = false;
		crouchingAttack = false;
	}
	
	//Field fuer die normalen Attacks
	void Attack () {
		// Nothing starts while attackPressedOnce is set, while blocking, or while either fighter
		// is in an ultra. The button checks below are separate ifs, so each one is tested on the
		// same frame.
		if(!attackPressedOnce && !block && !performingUltra && !Enemy.GetComponent<CombatBehaviour>().performingUltra) {
			// Standing light attack: it plays two sounds, starts the clip and, if the fighters are
			// more than 1.5 apart, closes in by AttackLerpLigtht.
			if (input.GetButtonDown(InputLightAttack) && PlayerBehaviour.groundhit && !PlayerBehaviour.crouching) {
				lastButtonPress = "lightAttack";
				effect.PlaySound(5);
				effect.PlaySound(1);
				AttackManager.ButtonPressed(InputLightAttack);
				attackPressedOnce = true;
				// The direction follows state.inverse: +x when inverse, -x otherwise, over 0.1 s.
				if(PlayerBehaviour.Getdistance() >1.5f) {
					if(state.inverse) {
						iTween.MoveTo(gameObject,iTween.Hash(
								"x", transform.position.x + AttackLerpLigtht,
			        					"time", 0.1f,
			        					"easetype", "linear"
						));
					} else {
						iTween.MoveTo(gameObject,iTween.Hash(
								"x", transform.position.x - AttackLerpLigtht,
			        					"time", 0.1f,
			        					"easetype", "linear"
						));
					}
				}
				// Close-range hit without a collision. At a distance of 1.6 or less with punched
				// set, HackyHit fires 0.2 s later unless Hit or GotHit cancels it first. A
				// distance between 1.5 and 1.6 both steps forward and schedules the hit.
				if(PlayerBehaviour.Getdistance() <= 1.6f && !once && punched) {
					once = true;
					Invoke("HackyHit", 0.2f);
                }
			}
			if (input.GetButtonDown(InputMediumAttack) && PlayerBehaviour.groundhit && !PlayerBehaviour.crouching) {
				lastButtonPress = "mediumAttack";
				effect.PlaySound(5);
				effect.PlaySound(1);		
				AttackManager.ButtonPressed(InputMediumAttack);
				attackPressedOnce = true;
				if(PlayerBehaviour.Getdistance() >1.5f) {
					if(state.inverse) {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x + AttackLerpMedium,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					} else {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x - AttackLerpMedium,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					}
				}
				if(PlayerBehaviour.Getdistance() <= 1.6f && !once && punched) {
					once = true;
					Debug.Log("hacky Hit");
					// Same close-range pattern as the light attack, with a 0.3 s delay.
					Invoke("HackyHit", 0.3f);
                }
			}
			if (input.GetButtonDown(InputHeavyAttack) && PlayerBehaviour.groundhit && !PlayerBehaviour.crouching) {
				lastButtonPress = "heavyAttack";
				effect.PlaySound(5);
				effect.PlaySound(1);
				AttackManager.ButtonPressed(InputHeavyAttack);
				attackPressedOnce = true;
				if(PlayerBehaviour.Getdistance() >1.5f) {
					if(state.inverse) {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x + AttackLerpHeavy,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					} else {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x - AttackLerpHeavy,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					}
				}
				if(PlayerBehaviour.Getdistance() <= 1.6f && !once && punched) {
					once = true;
					Debug.Log("hacky Hit");
					// The heavy attack waits 0.5 s before its close-range hit.
					Invoke("HackyHit", 0.5f);
	            }
			}
			// Ultra 2 needs a full gauge, and the character name picks the voice sound, with none
			// for other names. The move starts 0.6 s later, but both fighters are frozen in idle
			// now and the enemy is dropped to its spawn height.
			if(input.GetButtonDown(InputUltra2Attack) 
			   		&& state.ultra >= state.maxUltra && PlayerBehaviour.groundhit) {
				
				if(NameHelper == "Slender") {
					effect.PlaySound(4);
				} else if(NameHelper == "Trucker") {
					effect.PlaySound(11);
				} else if(NameHelper == "Boxy"){
					effect.PlaySound(13);
				} else if(NameHelper == "Knaster") {
					effect.PlaySound(14);
				}
				StartCoroutine(Ultra2WaitforSound(0.6f));
				performingUltra = true;
				attackPressedOnce = true;
				allowInput = false;
				blockingPossible = false;
				AnimationScript.animationState = Animations.idle;
				Enemy.GetComponent<CombatBehaviour>().allowInput = false;
				Enemy.GetComponent<CombatBehaviour>().AnimationScript.animationState = Animations.idle;
				Enemy.transform.position = new Vector3( Enemy.transform.position.x ,EnemyPos.y, Enemy.transform.position.z );
				GameObject.Find("CameraText").GetComponent<CameraTextScript>().showUltraIndicator();
			}
			// Ultra 1 needs half the gauge and starts 0.6 s later. Unlike ultra 2, it leaves the
			// enemy's input and animation alone here.
			if(input.GetButtonDown(InputUltra1Attack) 
			   		&& state.ultra >= state.maxUltra / 2 && PlayerBehaviour.groundhit) {
				StartCoroutine(Ultra1WaitforSound(0.6f));
				performingUltra = true;
				attackPressedOnce = true;
			}
			// Crouch attacks mirror the standing ones but need crouching and also set
			// crouchingAttack.
			if (input.GetButtonDown( InputAttackCrouchLight ) && PlayerBehaviour.crouching && PlayerBehaviour.groundhit) {
				lastButtonPress = "crouchLightAttack";
				crouchingAttack = true;
				effect.PlaySound(5);
				effect.PlaySound(1);
				AttackManager.ButtonPressed(InputAttackCrouchLight);
				attackPressedOnce = true;
				if(PlayerBehaviour.Getdistance() >1.5f) {
					if(state.inverse) {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x + AttacklerpCrouchLight,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					} else {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x - AttacklerpCrouchLight,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					}
				}
				if(PlayerBehaviour.Getdistance() <= 1.6f && !once && punched) {
					once = true;
					Debug.Log("hacky Hit");
					Invoke("HackyHit", 0.2f);
				}
			}
			if (input.GetButtonDown(InputAttackCrouchMedium) && PlayerBehaviour.crouching && PlayerBehaviour.groundhit) {
				lastButtonPress = "crouchMediumAttack";
				crouchingAttack = true;
				effect.PlaySound(5);
				effect.PlaySound(1);
				AttackManager.ButtonPressed(InputAttackCrouchMedium);
				attackPressedOnce = true;
				if(PlayerBehaviour.Getdistance() >1.5f) {
					if(state.inverse) {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x + AttackLerpCrouchMedium,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					} else {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x - AttackLerpCrouchMedium,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					}
				}
				if(PlayerBehaviour.Getdistance() <= 1.6f && !once && punched) {
					once = true;
					Debug.Log("hacky Hit");
					Invoke("HackyHit", 0.3f);
                }
				
			}
			if (input.GetButtonDown(InputAttackCrouchHeavy) && PlayerBehaviour.crouching && PlayerBehaviour.groundhit) {
				lastButtonPress = "crouchHeavyAttack";
				crouchingAttack = true;
				effect.PlaySound(5);
				effect.PlaySound(1);
				AttackManager.ButtonPressed(InputAttackCrouchHeavy);
				attackPressedOnce = true;
				if(PlayerBehaviour.Getdistance() >1.5f) {
					if(state.inverse) {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x + AttackLerpCrouchHeavy,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					} else {
						iTween.MoveTo(gameObject,iTween.Hash(
							"x", transform.position.x - AttackLerpCrouchHeavy,
		        					"time", 0.1f,
		        					"easetype", "linear"
						));
					}
				}
				if(PlayerBehaviour.Getdistance() <= 1.6f && !once && punched) {
					once = true;
					Debug.Log("hacky Hit");
					Invoke("HackyHit", 0.5f);
                }
			}
		}

	}
	
	/// <summary>
	/// Deals the damage of the last pressed attack without a collision, using the AttackManager's
	/// activeLerp as the push-back distance.
	/// </summary>
	void HackyHit() {	
		Hit(lastButtonPress, AttackManager.activeLerp);
	}
	
	/// <summary>
	/// Casts toward the enemy's side from attackbox1 up to ray1Length and, only if that misses,
	/// from attackbox2 up to ray2Length. A hit on an object named HitboxRay sets the once latch and
	/// cancels a repeating invoke of this method; it deals no damage itself.
	/// </summary>
	void CastAttackRay() {	
		var dir = Vector3.right;
		if(!state.inverse) {
			dir = -Vector3.right;
		}
		
		Ray ray = new Ray(attackbox1.transform.position, dir);
		Ray ray1 = new Ray(attackbox2.transform.position, dir);
        if (Physics.Raycast(ray, out hit, ray1Length) || Physics.Raycast(ray1, out hit, ray2Length))
        {
			if(hit.transform.gameObject.name == "HitboxRay" && once == false && punched == true) {
				once = true;
				Debug.Log("HIT BY RAYCAST");
				CancelInvoke("CastAttackRay");
			}
        }
	}
	
	/// <summary>
	/// Pressing starts a standing block only when not crouching, allowed and grounded. Releasing
	/// always ends it, even if the press was refused.
	/// </summary>
	void Block () {
		//Setzt die Blockanim / setzt den State zurueck
		if(input.GetButtonDown(InputBlock) && PlayerBehaviour.crouching == false && blockingPossible && PlayerBehaviour.groundhit) {
			block = true;
			punched = false;
			AttackManager.ButtonPressed(InputBlock);
		}
		else if (input.GetButtonUp(InputBlock)) {
			block = false;
			punched = false;
			AttackManager.ActiveAttack = null;
		}
	}	
	
	/// <summary>
	/// Unlike Block, the release only counts while the fighter is still crouching.
	/// </summary>
	void BlockCrouch () {
		//Setzt die Blockanim / setzt den State zurueck
		if(input.GetButtonDown(InputAttackCrouchBlock) && PlayerBehaviour.crouching && blockingPossible && PlayerBehaviour.groundhit) {
			blockCrouch = true;
			AttackManager.ButtonPressed(InputAttackCrouchBlock);
		}
		else if (input.GetButtonUp(InputAttackCrouchBlock) && PlayerBehaviour.crouching) {
			blockCrouch = false;
			punched = false;
			AttackManager.ActiveAttack = null;
		}
	}
	
	/// <summary>
	/// Each repeat of the ultra 2 volley deals ultra2Attack damage with a push of -0.25, which
	/// ReplayAnims adds to AttackLerp.
	/// </summary>
	void HitUltra2() {
		Hit("ultra2Attack",-0.25f);
	}
	
	/// <summary>
	/// Looks up damage and the ultra multiplier for the named attack; an unknown name gives 0
	/// damage and multiplier 1. A crouching attacker is blocked only by a crouch block. A standing
	/// attacker is blocked only by a standing block without a crouch block. During ultras, the
	/// gauge gain and hit-stop are skipped but the enemy still takes the hit.
	/// </summary>
	public void Hit(String damageType, float lerpDistance ) {
		
		
		float ultraMulitplier = 1;
		int damage = 0;
		switch(damageType) {
			case "lightAttack":
				ultraMulitplier = 1;
				damage = state.lightAttack;
				break;
			case "mediumAttack":
				ultraMulitplier = 2;
				damage = state.mediumAttack;
				break;
			case "heavyAttack":
				ultraMulitplier = 2;
				damage = state.heavyAttack;
				break;
			case "ultra1Attack":
				ultraMulitplier = 1;
				damage = state. ultra1Attack;
				break;
			case "ultra2Attack":
				ultraMulitplier = 1;
				damage = state.ultra2Attack;
				break;
			case "crouchLightAttack":
				ultraMulitplier = 1;
				damage = state.crouchLightAttack;
				break;
			case "crouchMediumAttack":
				ultraMulitplier = 2;
				damage = state. crouchMediumAttack;
				break;
			case "crouchHeavyAttack":
				ultraMulitplier = 2;
				damage = state. crouchHeavyAttack;
				break;
			case "airAttack":
				ultraMulitplier = 1;
				damage = state.airAttack;
				break;
		}
		
		//Kill the invoke on the cast. Ok? Ok!
		CancelInvoke("HackyHit");
		
		if(PlayerBehaviour.crouching && Enemy.transform.root.GetComponent<CombatBehaviour>().blockCrouch == false) {
			if(performingUltra == false && performingUltra2 == false) {
				state.increaseUltra(ultraGainHit * ultraMulitplier);
				StopAnim(lerpDistance);
			}
			Enemy.GetComponent<CombatBehaviour>().GotHit(damage, CollisionPoint, ultraMulitplier);
		}
		else if (Enemy.transform.root.GetComponent<CombatBehaviour>().block == false
				&& PlayerBehaviour.crouching == false) {
			if(performingUltra == false && performingUltra2 == false) {
				GetComponent<State>().increaseUltra(ultraGainHit * ultraMulitplier);
				StopAnim(lerpDistance);
			}
	    	Enemy.GetComponent<CombatBehaviour>().GotHit(damage, CollisionPoint, ultraMulitplier);
		}
		else if(PlayerBehaviour.crouching == false && Enemy.transform.root.GetComponent<CombatBehaviour>().blockCrouch) {
			if(performingUltra == false && performingUltra2 == false) {
				ultraBar.IncreaseUltra(ultraGainHit * ultraMulitplier, name);
				StopAnim(lerpDistance);
			}
			Enemy.GetComponent<CombatBehaviour>().GotHit(damage, CollisionPoint, ultraMulitplier);	
		}
		else {
			Enemy.GetComponent<CombatBehaviour>().GotHitBlock(CollisionPoint);
		}
		// Camera shake and level stab effects run on every hit, blocked or not.
		ShakeCam.ImpactShake(PlayerBehaviour.POwn.name);		
		RandomStab();
		
	}
	
	
	/// <summary>
	/// Hit-stop: freezes every standing and crouching attack clip in both facings, and ReplayAnims
	/// resumes them after 0.2 s and pushes the enemy back.
	/// </summary>
	void StopAnim(float lerpDistance) {
		attemptStop("AttackLight");
		attemptStop("AttackLightInverse");
		attemptStop("AttackMedium");
		attemptStop("AttackMediumInverse");
		attemptStop("AttackHeavy");
		attemptStop("AttackHeavyInverse");
		attemptStop("CrouchAttackLight");
		attemptStop("CrouchAttackLightInverse");
		attemptStop("CrouchAttackMedium");
		attemptStop("CrouchAttackMediumInverse");
		attemptStop("CrouchAttackHeavy");
		attemptStop("CrouchAttackHeavyInverse");	
		StartCoroutine(ReplayAnims(0.2f, lerpDistance));	
	}
	
	/// <summary>
	/// For example, characterName "A" and name "AttackLight" give the state "Anim_A_AttackLight".
	/// </summary>
	void attemptStop(String name) {
		var completeName = "Anim_" + characterName + "_" + name;
		// A missing state is logged instead of thrown, so characters without some of these clips
		// still work; ReplayAnims skips them.
		var anim = self.animation[completeName];
		if(anim != null) {
			anim.speed = 0;
		} else {
			UnityEngine.Debug.Log("AttemptStop: Warning no animation state with name "+ completeName+ " found.");
		}
	}
	
	/// <summary>
	/// Resumes the frozen clips, and a missing state is skipped by the null-conditional. Enemy
	/// always means the other fighter, so when GotHit calls StopAnim(0) on the victim, the push of
	/// 0 + AttackLerp moves the attacker.
	/// </summary>
	IEnumerator ReplayAnims(float seconds, float lerpDistance) {
		yield return new WaitForSeconds(seconds);
		self.animation["Anim_" + characterName + "_AttackLight"]?.speed = 1;
		self.animation["Anim_" + characterName + "_AttackLightInverse"]?.speed = 1;
		self.animation["Anim_" + characterName + "_AttackMedium"]?.speed = 1;
		self.animation["Anim_" + characterName + "_AttackMediumInverse"]?.speed = 1;
		self.animation["Anim_" + characterName + "_AttackHeavy"]?.speed = 1;
		self.animation["Anim_" + characterName + "_AttackHeavyInverse"]?.speed = 1;
		self.animation["Anim_" + characterName + "_CrouchAttackLight"]?.speed = 1;
		self.animation["Anim_" + characterName + "_CrouchAttackLightInverse"]?.speed = 1;
		self.animation["Anim_" + characterName + "_CrouchAttackMedium"]?.speed = 1;
		self.animation["Anim_" + characterName + "_CrouchAttackMediumInverse"]?.speed = 1;
		self.animation["Anim_" + characterName + "_CrouchAttackHeavy"]?.speed = 1;
		self.animation["Anim_" + characterName + "_CrouchAttackHeavyInverse"]?.speed = 1;
	
		// The pushBackPossible flag read here belongs to the fighter being moved.
		if(Enemy.GetComponent<CombatBehaviour>().pushBackPossible) {
			StartCoroutine(MoveEnemy(Enemy.transform.position, (lerpDistance + AttackLerp), lerpTime));
		}
	}
	
	/// <summary>
	/// Calls Stab on every collected StabScript; when stabObjects was off, the array is empty and
	/// none run.
	/// </summary>
	void RandomStab() {
		foreach (StabScript scp in StabArray) { 
			scp.Stab();
		}
	}
	
    /// <summary>
    /// The first contact per latch records the point and forwards the collider to AttackManager.
    /// Later contacts are dropped until once is cleared.
    /// </summary>
    public void NotifyCollision(Collider Enemy, GameObject AttackBox, Vector3 CollisionPos) {
		if(!once) {
			once = true;
			CollisionPoint = CollisionPos;
			AttackManager.NotifyCollision(Enemy, AttackBox);
		}
    }
	
    /// <summary>
    /// Reopens the latch only during an ultra, so repeated ultra contacts can register.
    /// </summary>
    public void NotifyCollisionExit(Collider Enemy, GameObject AttackBox) {
		if(performingUltra == true) {
			once = false;
		}		
    }
	
	/// <summary>
	/// Runs on the blocking fighter. It cancels its own pending attack and hit, locks attacks, and
	/// plays the reaction for each block flag that is set. With neither flag set, only the hit
	/// effect plays.
	/// </summary>
	public void GotHitBlock(Vector3 CollisionPos) {
		AttackManager.ActiveAttack = null;
		attackPressedOnce = true;
		CancelInvoke("HackyHit");
		if(block) {
			AnimationScript.animationState = 8;
			effect.PlaySound(3);
			// waitTimeBlock restores the block if the button is still held when the reaction ends.
			StartCoroutine(waitTimeBlock(AnimationScript.animGetsHitBlock.length - 0.1f ) );
		}
		if(blockCrouch) {
			AnimationScript.animationState = 9;
			effect.PlaySound(3);
			StartCoroutine(waitTimeBlock(AnimationScript.animGetsHitBlockCrouch.length - 0.1f) );
		}
		
		effect.HitEffect(7, CollisionPos, state.inverse);
	}
	
	/// <summary>
	/// Runs on the victim. For example, a medium hit adds 10 × 2 = 20 ultra here. Hit-stop applies
	/// unless the attacker is in an ultra, and health falls last through DecreaseHealth.
	/// </summary>
	public void GotHit(int damage, Vector3 CollisionPos, float ultraMulitplier) {
		getsHit = true;
        CancelInvoke("HackyHit");
        PlayerBehaviour.resetDashBool();
		GetComponent<State>().increaseUltra(ultraGainGotHit * ultraMulitplier);
		if(GetComponent<PlayerBehaviour>().crouching == false) {	
			AnimationScript.animationState = Animations.isHit;
			// A standing fighter waits on the hit clip length while a crouching one waits on
			// the inverse crouch clip; the wait ends 0.3 seconds before the clip does.
			StartCoroutine(waitTime(AnimationScript.animGetsHit.length - 0.3f));
		}
		else {
			AnimationScript.animationState = 10;
			StartCoroutine(waitTime(AnimationScript.animGetsHitCrouchInverse.length - 0.3f));
		}
		if(!Enemy.GetComponent<CombatBehaviour>().performingUltra) {
			StopAnim(0);		
		}		
		effect.HitEffect(3, CollisionPos, state.inverse);
		StartCoroutine(effect.WaitGetHit(0.1f));
		effect.PlaySound(0);
		DecreaseHealth(damage);
	}
	
	/// <summary>
	/// Damage is skipped while State.blocking is set. Death runs only while neither fighter has won
	/// and deathOnce is clear, and health is clamped to 0 first.
	/// </summary>
	void DecreaseHealth(int damage) {
		if(state.blocking == false) {
			state.health -= damage;
		}
        if(state.health <= 0 && PlayerBehaviour.won == false && Enemy.GetComponent<PlayerBehaviour>().won == false) {
			state.health = 0;
			
			// The enemy becomes the winner: both hitboxes go off, the enemy idles, and its win
			// sequence starts 0.1 s before this fighter's death clip ends.
			if(!Enemy.GetComponent<CombatBehaviour>().performingUltra || ! Enemy.GetComponent<CombatBehaviour>().performingUltra2) {
				if(deathOnce == false) {
					deathOnce = true;
                    transform.FindChild("Hitbox").collider.enabled = false;
                    Enemy.transform.FindChild("Hitbox").collider.enabled = false;
                	Enemy.GetComponent<Animations>().animationState = Animations.idle;		
					AnimationScript.animationState = Animations.dying;
					effect.PlaySound(10);
					StartCoroutine(Enemy.GetComponent<EffectHandler>().WaitWin(AnimationScript.animDeath.length - 0.1f));
					Enemy.GetComponent<PlayerBehaviour>().won = true;
					StartCoroutine(Enemy.GetComponent<CombatBehaviour>().AnimationScript.WaitWinAnim(AnimationScript.animDeath.length - 0.1f));
				}
			// Gauges are stored in player 1, player 2 order, chosen by this fighter's root name.
			if(GlobalGameController.P1Score != 2 || GlobalGameController.P2Score != 2) {
					if(transform.root.name == "Player 1") {
						GlobalGameController.StoreUltra(state.ultra, Enemy.GetComponent<State>().ultra);
					} else {
						GlobalGameController.StoreUltra(Enemy.GetComponent<State>().ultra, state.ultra);
					}
				}
                // Both fighters are snapped to their spawn heights before the controller records
                // the winner.
                Enemy.transform.position = new Vector3(Enemy.transform.position.x, EnemyPos.y, Enemy.transform.position.z);
                transform.position = new Vector3(transform.position.x, SelfPos.y, transform.position.z);
				GlobalGameController.Playerwon(Enemy);
				// A score of 2 on either side starts a camera cutscene.
				if(GlobalGameController.P1Score == 2 || GlobalGameController.P2Score == 2) {
					CamBehaviour.cutscene = true;
				}
				// The death wait uses the inverse clip's length when the fighter faces the other
				// way.
				if(state.inverse) {
	            	StartCoroutine(waitTimeAfterDeath(AnimationScript.animDeathInverse.length - 0.1f));
				} else {
	            	StartCoroutine(waitTimeAfterDeath(AnimationScript.animDeath.length - 0.1f));
				}
	            GlobalGameController.RoundEnds(transform.root.gameObject , Enemy);
        	}
		}
	}
	
	/// <summary>
	/// Runs after an ultra 2 reaction clip. At 0 health it ends the round like DecreaseHealth, but
	/// it stops this fighter's animation at once instead of waiting on a death clip. Otherwise, if
	/// the ultra landed unblocked, it starts the get-up.
	/// </summary>
	public void CheckDeath() {
		if(deathOnce == false && state.health <= 0 && PlayerBehaviour.won == false && Enemy.GetComponent<PlayerBehaviour>().won == false) {
			Debug.Log("death");
			deathOnce = true;
            transform.FindChild("Hitbox").collider.enabled = false;
            Enemy.transform.FindChild("Hitbox").collider.enabled = false;
            Enemy.GetComponent<Animations>().animationState = Animations.idle;		
            StartCoroutine(waitTimeAfterDeath(0));
			effect.PlaySound(10);
			if(GlobalGameController.P1Score != 2 || GlobalGameController.P2Score != 2) {
				if(transform.root.name == "Player 1") {
					GlobalGameController.StoreUltra(state.ultra, Enemy.GetComponent<State>().ultra);
				} else {
					GlobalGameController.StoreUltra(Enemy.GetComponent<State>().ultra, state.ultra);
				}
			}
			Enemy.transform.position = new Vector3(Enemy.transform.position.x, EnemyPos.y, Enemy.transform.position.z);
            transform.position = new Vector3(transform.position.x, SelfPos.y, transform.position.z);
			GlobalGameController.Playerwon(Enemy);
			if(GlobalGameController.P1Score == 2 || GlobalGameController.P2Score == 2) {
				CamBehaviour.cutscene = true;
			}
        	GlobalGameController.RoundEnds(transform.root.gameObject , Enemy);
		} else if (getUpPossible) {
			Debug.Log("getting Up");
			getsUp = true;
			StartCoroutine(WaitForGetsUp(0.3f));
		}
	}
	
	//Nach der Ultra Attacke (verpasst oder angekommen) spielt er die Todesanim ab.
	public void UltraDeath() {
		// Sets won on this fighter's own PlayerBehaviour; DecreaseHealth and CheckDeath read that
		// flag and refuse any further death.
		PlayerBehaviour.won = true;
		effect.PlaySound(9);
		AnimationScript.animationState = 15;
	}

	/// <summary>
	/// Ease-out interpolation: the fraction passes through sin(value·π/2), so the motion is fast at
	/// first and slows near the end. For example, a value of 0.5 gives about 0.707 of the way.
	/// </summary>
	float Sinerp(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
	}	    

	/// <summary>
	/// Plays the get-up clip after the delay. WaitGetsUp returns to idle 0.1 s before the clip ends
	/// and clears getsUp, so Update accepts input again.
	/// </summary>
	IEnumerator WaitForGetsUp(float seconds) {
		yield return new WaitForSeconds(seconds);
		AnimationScript.animationState = 16;
		StartCoroutine(WaitGetsUp(AnimationScript.animGetUp.length - 0.1f));
	}
	
	IEnumerator WaitGetsUp(float seconds) {
		yield return new WaitForSeconds(seconds);
		getsUp = false;
		AnimationScript.animationState = Animations.idle;
	}
	
	
	
	/// <summary>
	/// CheckDeath runs on the component that created this iterator, even when the other fighter
	/// starts the coroutine.
	/// </summary>
	IEnumerator WaitForDeathCheck(float seconds) {
		yield return new WaitForSeconds(seconds);
		CheckDeath();
	}
	
	/// <summary>
	/// Ends the hit stun by clearing punched, getsHit and the standing block.
	/// </summary>
	IEnumerator waitTime(float seconds) {
		yield return new WaitForSeconds(seconds);
		punched = false;
		getsHit = false;
		block = false;
	}
	
	/// <summary>
	/// After a block reaction, the block resumes if the button is still down; otherwise it ends.
	/// Attacks are unlocked either way.
	/// </summary>
	IEnumerator waitTimeBlock(float seconds) {
		yield return new WaitForSeconds(seconds);
		AnimationScript.animationState = Animations.attack;
 	
		if(input.GetButton(InputBlock)) 
		{
			AttackManager.ButtonPressed(InputBlock);
			block = true;
		}
		else
		{
			AttackManager.ActiveAttack = null;
			block = false;
		}
		punched = false;
		getsHit = false;
		attackPressedOnce = false;
	}	
	
	/// <summary>
	/// Pushes the enemy along x over overTime seconds (lerpTime from ReplayAnims), eased by Sinerp,
	/// through its CharacterController. The EnemyPos parameter is the start position and hides the
	/// spawn field of the same name, and inverse flips the sign. For example, start x 2 and
	/// distance 0.3, not inverse, give target 1.7. The loop ends at overTime without a final step.
	/// </summary>
	IEnumerator MoveEnemy(Vector3 EnemyPos, float distance, float overTime) {
    	float startTime = Time.time;
		if(state.inverse) {
			distance *= -1;
		}
        float target = EnemyPos.x - distance;

        while ( Time.time < startTime + overTime )
        {
            Vector3 desiredPos = new Vector3(
				Sinerp( EnemyPos.x, target, ( Time.time - startTime ) / overTime ),
            	Enemy.transform.position.y, 
            	Enemy.transform.position.z
            );
            Vector3 moveDiff = desiredPos - Enemy.transform.position;
            Enemy.GetComponent<CharacterController>().Move(moveDiff);
            yield return null;
        }
	}
	
	/// <summary>
	/// Stops and disables Animations, then clears deathOnce so a later round can handle death
	/// again.
	/// </summary>
	IEnumerator waitTimeAfterDeath(float seconds) {
		yield return new WaitForSeconds(seconds);
		AnimationScript.StopAnimation();
		AnimationScript.enabled = false;
		deathOnce = false;
	}
	
	/// <summary>
	/// After the taunt clip ends, the fighter idles for 0.3 s and then dashes.
	/// </summary>
	IEnumerator waitForUltraTaunt(float seconds) {
		yield return new WaitForSeconds(seconds);
		AnimationScript.animationState = Animations.idle;
		StartCoroutine(waitForUltraMoveTo(0.3f));
	}
	
	/// <summary>
	/// Sets CamBehaviour.reset; WaitCam schedules this UltraWaitTime before the taunt ends.
	/// </summary>
	IEnumerator waitCamReset(float seconds) {
		yield return new WaitForSeconds(seconds);
		CamBehaviour.reset = true;
	}
	
	/// <summary>
	/// Same dash rule as UltraAttack1, but the target is SnapPoint2 and the callbacks are
	/// startUltra2 and startUltraAttack2.
	/// </summary>
	IEnumerator waitForUltraMoveTo(float seconds) {
		yield return new WaitForSeconds(seconds);
		var time = PlayerBehaviour.Getdistance() / 8;
		if(PlayerBehaviour.Getdistance() < maxUltraDistance) {
			iTween.MoveTo(gameObject,iTween.Hash(
		           "x",SnapPoint2.transform.position.x,
					"time",time,
		           "easetype","linear",
				   "onstart","startUltra2",
				   "oncomplete","startUltraAttack2"
	   		));
	    } else {
			if(state.inverse) {
				iTween.MoveTo(gameObject,iTween.Hash(
					   "x",transform.position.x + maxUltraDistance,
					   "time",time,
					   "easetype","linear",
					   "onstart","startUltra2",
				 	   "oncomplete","startUltraAttack2"
				));
			} else {
				iTween.MoveTo(gameObject,iTween.Hash(
					   "x",transform.position.x - maxUltraDistance,
					   "time",time,
					   "easetype","linear",
					   "onstart","startUltra2",
				 	   "oncomplete","startUltraAttack2"
				));
			}
	    }
	}
	
	/// <summary>
	/// For example, a 2 s taunt with UltraWaitTime 0.5 resets the camera at 1.5 s, waits until 2 s,
	/// and begins the dash at 2.3 s.
	/// </summary>
	IEnumerator WaitCam(float seconds) {
		yield return new WaitForSeconds(seconds);
		AnimationScript.animationState = 13;
		effect.PlaySound(8);
		StartCoroutine(waitForUltraTaunt(AnimationScript.animTaunt.length)); //Taunt Anim Wait
		StartCoroutine(waitCamReset(AnimationScript.animTaunt.length - UltraWaitTime)); //Reset kamera after X = ultraWaitTime Seconds
	}
	
	/// <summary>
	/// Makes the same block decision as startUltraAttack1 after a delay, then clears getUpPossible
	/// again unless performingUltra2 is set.
	/// </summary>
	IEnumerator ultraBlockTime(float seconds) {
		yield return new WaitForSeconds(seconds);
		Debug.Log("checked blocking per ultraBlockTime!");
		if(Enemy.GetComponent<CombatBehaviour>().block){
			Enemy.GetComponent<CombatBehaviour>().block = true;
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = false;
		} else {
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = true;
			Enemy.GetComponent<CombatBehaviour>().blockingPossible = false;
		}
		
		if(!performingUltra2) {
			Enemy.GetComponent<CombatBehaviour>().getUpPossible = false;
		}
	}	
	
	/// <summary>
	/// Ends the ultra 2 volley and clears the enemy's hit flags.
	/// </summary>
	IEnumerator ultra2StopInvoke(float seconds) {
		yield return new WaitForSeconds(seconds);
		CancelInvoke("HitUltra2");
		Enemy.GetComponent<CombatBehaviour>().getsHitUltra = false;
		Enemy.GetComponent<CombatBehaviour>().getsHit = false;
	}
	
	IEnumerator Ultra1WaitforSound(float seconds) {
		yield return new WaitForSeconds(seconds);
		UltraAttack1();
	}
	
	IEnumerator Ultra2WaitforSound(float seconds) {
		yield return new WaitForSeconds(seconds);
		UltraAttack2();
	}
	
	/// <summary>
	/// Returns the active attack's class name, or an empty string when no attack is active.
	/// </summary>
	public string currentAttack() {
		if(AttackManager.getActiveAttack() != null) {
			return AttackManager.getActiveAttack().GetType().Name;
		} else {
			return String.Empty;
		}		
	}
}
