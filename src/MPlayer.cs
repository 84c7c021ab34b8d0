/*
 * Drives a side-scrolling runner character on each physics step. FixedUpdate reads an input code
 * from MobileControls and passes it to move, which chooses ground or air handling, sets a
 * horizontal speed and applies it with an accumulated vertical velocity through the
 * CharacterController. The started, dead, locked, victory and beingShot flags decide which
 * branches of FixedUpdate run, and input is read only after a 1.8 second start animation. Shooting
 * and blocking switch the Weapons gun models, the shield object and the guns together, and die
 * hands the body to the Ragdoll and the end effect to GameOver.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerAnimator))]
[RequireComponent(typeof(PlayerAudio))]
[RequireComponent(typeof(GameOver))]
[RequireComponent(typeof(CharacterController))]

public class MPlayer : MonoBehaviour 
{

	/// <summary>
	/// Start gives the object this name, and getPlayer, getPlayerScript and PlayerCamera find the
	/// player by it through GameObject.Find.
	/// </summary>
	public const string NAME = "C_PLAYER";
	public const string SHIELD_NAME = "SHIELD";

	Ragdoll doll;
	Weapons weapons;
	/// <summary>
	/// shootGuns calls every entry in this inspector-set array, so each entry must be assigned.
	/// </summary>
	public Gun[] guns;
	public GameObject shield;

	CharacterController characterController;
	PlayerAnimator animator;
	PlayerAudio sounds;

	/// <summary>
	/// Height recorded in Start; isGrounded snaps the player back to it after a long fall.
	/// </summary>
	float Y_INDEX;

	Vector3 movement= new Vector3(0,0,0);

	/// <summary>
	/// Velocity added to movement on each step. y falls while airborne, a jump sets y and x, and
	/// landing clears both, so the sideways jump speed lasts for the whole jump.
	/// </summary>
	Vector3 gravity= new Vector3(0,0,0);
	/// <summary>
	/// Divisor for gravity per step: with Physics.gravity.y at -9.81, y drops by about 0.388 on
	/// each airborne step.
	/// </summary>
	float gravity_Multiplier= 25.3F;

	bool jumping;
	bool dead;
	bool locked;
	bool victory;
	bool grounded;
	bool started;
	bool beingShot;

	const float WALK_SPEED= 5.4F;
	const float GROUND_DISTANCE= 0.12F;

	public const float JUMP_SPEED= 6.3F;
	public const float JUMP_SIDE_SPEED= 3.2F;

	/// <summary>
	/// Seconds since death; the camera follows the hip until this passes 3.4.
	/// </summary>
	float deadCameraTimer;

	/// <summary>
	/// Time since the downward raycast last hit ground; isGrounded resets it.
	/// </summary>
	float airTimer;
	/// <summary>
	/// Counts up to 1.8 seconds of start animation before started is set.
	/// </summary>
	float startTimer;
	/// <summary>
	/// Counts up to 0.9 seconds of being-shot animation before die is called.
	/// </summary>
	float shootedTimer;

	MobileControls input;

	/// <summary>
	/// Inicializa player.
	/// </summary>
	void Start () 
	{
		// The rename must happen before other scripts look the player up by NAME.
		this.gameObject.name= NAME;
		Y_INDEX= gameObject.transform.position.y;
		jumping= false;
		dead= false;
		grounded= false;
		victory= false;
		locked= false;

		characterController= GetComponent<CharacterController>();
		animator= GetComponent<PlayerAnimator>();
		sounds= GetComponent<PlayerAudio>();

		// MobileControls is not among the required components, so it must already be on this
		// object.
		input= GetComponent<MobileControls>();
		input.enabled= true;

		// The Ragdoll constructor switches bone physics off straight away, so the body stays
		// animated until die activates it.
		doll= new Ragdoll( this.transform.Find("Hip").gameObject);

		weapons= new Weapons(this.gameObject);
		airTimer= 0;
		startTimer= 0;
		
		started= false;
		beingShot= false;

		shield.SetActive(false);
		
		Banner.hideBanner();
	}

	public bool isStarted()
	{
		return started;
	}
	public bool isDead()
	{
		return dead;
	}
	public bool canPause()
	{
		// PlayerHUD stops drawing once this is false, so pausing is impossible after death or
		// victory.
		return !(dead || victory);
	}

	public bool isShield()
	{
		return shield.activeSelf;
	}
	/// <summary>
	/// Only sets the flag; FixedUpdate then stops reading input and plays the being-shot sequence.
	/// </summary>
	public void shootScene()
	{
		beingShot= true;
	}
	public void victoryScene()
	{
		animator.animate( animator.VICTORY_ANIMATION);

		sounds.stopAudio();
		
		weapons.foldAll();
		shootGuns(false);
		
		movement= new Vector3(0,0,0);
		victory= true;
		// Disabling input and setting victory stop both reading and moving on later steps.
		input.enabled= false;

	}


	/// <summary>
	/// Updates por frame(siempre se ejecuta todo, por lo que se limita el estado en el que se encuentre)
	/// </summary>
	void FixedUpdate () 
	{

		// Input is read only when none of the blocking states holds.
		if(started && !dead && !locked && !victory && !beingShot)
		{
			int keyCode= input.getMove();
			move( keyCode);
		}

		if( dead )
		{
			deadCameraTimer+= Time.deltaTime;

			// For the first 3.4 seconds the camera sits 0.9 above the hip at its own depth and
			// looks at it; after that, each step calls deActivateRagdoll, which acts only once and
			// makes the bones kinematic.
			if ( deadCameraTimer <= 3.4F)
			{
				input.enabled= false;
				
				Transform hip= transform.Find("Hip").transform;
				Camera.main.transform.position= new Vector3( hip.position.x, hip.position.y+0.9F, 
				                                            Camera.main.transform.position.z);
				
				Camera.main.transform.LookAt( hip);
			}
			else
				if ( doll!= null && deadCameraTimer >= 3.4F)
					doll.deActivateRagdoll();
		}
		//aprieta play y al comenzar a correr...
		if( !started)
		{
			// While waiting, the start animation is replayed and the AudioSource is stopped on
			// each step.
			if( startTimer< 1.8F)
			{
				startTimer+= Time.deltaTime;
				animator.animate( animator.START_ANIMATION);
				audio.Stop();
			}
			else
				started= true;
		}

		// A locked player is held still on each step with weapons away, so nothing carries on
		// while paused.
		if( locked )
		{
			weapons.foldAll();
			shootGuns(false);
			animator.animate( animator.START_ANIMATION);
			movement= new Vector3(0,0,0);
			audio.Stop();
		}
		
		if (beingShot)
		{
			// After 0.9 seconds of the being-shot animation the player dies bleeding, so
			// shootScene leads to death on its own.
			if(shootedTimer< 0.9F)
			{
				shootedTimer+= Time.deltaTime;
				animator.animate( animator.BEING_SHOOT_ANIMATION);
				audio.Stop();
			}
			else
			{
				beingShot= false;
				die(false, GameOver.BLOOD);
			}
		}	

	}

	/// <summary>
	/// Mueve al jugador
	/// </summary>
	/// <param name="inputKey">Key code del input</param>
	void move( int inputKey)
	{

		// Cleared on each step, so a speed applies only to the step whose input chose it.
		movement= new Vector3(0,0,0);

		// isGrounded may also reset gravity and move the player back to Y_INDEX.
		grounded= this.isGrounded();
		if(grounded)
		{
			gravity= new Vector3(0,0,0);
			// The first grounded step after a jump plays the landing and ends the jump;
			// moveOnGround waits while that landing clip plays.
			if(jumping)
			{
				animator.animate( animator.LAND_ANIMATION);
				sounds.playSound( sounds.audio_Land, false);
				jumping= false;
			}
		}
		else
		{
			if ( jumping )
			{
				animator.animate( animator.AIR_ANIMATION);
			}

			gravity.y+= Physics.gravity.y/gravity_Multiplier;
		}


		// The jumping flag, not the raycast, decides whether input is handled as ground or air
		// input.
		if( !jumping )
			moveOnGround( inputKey);
		else
			moveOnAir( inputKey);


		Vector3 movement_gravity= movement+ gravity;
		// Move takes a distance, so the velocity is scaled by the step time: running at 5.4 with a
		// 0.02 s step moves 0.108 units.
		characterController.Move( movement_gravity* Time.deltaTime);
	}

	/// <summary>
	/// Determina si el jugador esta en piso para impedir que caiga al vacio
	/// </summary>
	/// <returns><c>true</c>, player is grounded <c>false</c> otherwise.</returns>
	public bool isGrounded()
	{
		
		// Fallback: after more than 1.2 seconds without a ground hit (about 61 steps of 0.02 s),
		// the player is put back at the start height and treated as grounded.
		if(airTimer> 1.2F)
		{
			gravity= new Vector3(0,0,0);
			airTimer=0;
			transform.position= new Vector3(transform.position.x, Y_INDEX, transform.position.z);
			return true;
		}
		else
		{
			// The ray runs 0.12 units straight down from the transform origin, so the origin must
			// sit at the feet.
			if( Physics.Raycast( transform.position, -Vector3.up, GROUND_DISTANCE))
			{
				airTimer=0;
				return true;
			}
			else
			{
				airTimer+= Time.deltaTime;
				return false;
			}
		}
	}



	/// <summary>
	/// Mueve al player si esta en piso
	/// </summary>
	/// <param name="inputKey">Key code del input</param>
	void moveOnGround( int inputKey)
	{
		// While the landing clip plays, input is ignored and movement stays zero, so the player
		// stops until it ends.
		if( !animator.isLanding())
		{

			switch( inputKey)
			{
			// Input codes come from MobileControls.getMove; any other code leaves the player still.
			case MobileControls.BUTTON_1_PRESSED:
				shield.SetActive(false);
				weapons.pickGuns();
				animator.animate( animator.SHOOT_ANIMATION);
				shootGuns(true);
				// Shooting walks at 5.4 / 12 = 0.45.
				movement= new Vector3( WALK_SPEED/12F, 0,0);
				break;
			case MobileControls.BUTTON_2_PRESSED:
				weapons.foldAll();
				shield.SetActive(true);
				animator.animate( animator.BLOCK_ANIMATION);
				shootGuns(false);
				movement= new Vector3(0,0,0);
				break;
			case MobileControls.NO_INPUT:
				noShoot();
				movement= new Vector3( WALK_SPEED, 0,0);
				sounds.playSound( sounds.audio_Run, true);
				animator.animate( animator.RUN_ANIMATION);
				break;
			case MobileControls.UP:
				noShoot();
				animator.animate( animator.JUMP_ANIMATION);
				sounds.playSound(sounds.audio_Jump, false);
				// The jump sets no movement; the forward motion in the air comes from gravity.x =
				// 3.2, and vertical speed starts at 6.3.
				jumping= true;
				gravity.y= JUMP_SPEED;
				gravity.x = JUMP_SIDE_SPEED;
				break;
			case MobileControls.DOWN:
				noShoot();
				animator.animate( animator.DOWN_ANIMATION);
				// Ducking runs at 5.4 / 1.2 = 4.5.
				movement= new Vector3( WALK_SPEED/1.2F, 0,0);
				break;
			case MobileControls.LEFT:				
				noShoot();
				animator.animate( animator.LEFT_ANIMATION);
				// Left and right both keep moving forward at 5.4 / 1.6 = 3.375 and differ only in
				// animation.
				movement= new Vector3( WALK_SPEED/1.6F, 0,0);
				break;
			case MobileControls.RIGHT:
				noShoot();
				animator.animate( animator.RIGHT_ANIMATION);
				movement= new Vector3( WALK_SPEED/1.6F, 0,0);
				break;
			}
		}
	}


	/// <summary>
	/// Dejar las armas ostras
	/// </summary>
	void noShoot()
	{
		shield.SetActive(false);
		weapons.foldAll();
		shootGuns(false);
	}

	/// <summary>
	/// Mueve al jugador si esta en el aire
	/// </summary>
	/// <param name="inputKey">Key code del input</param>
	void moveOnAir( int inputKey)
	{
		// Air handling never sets movement, so horizontal speed in the air comes from gravity.x
		// only.
		if ( !animator.isJumping() )
			animator.animate( animator.AIR_ANIMATION);

		switch( inputKey)
		{
		case MobileControls.BUTTON_1_PRESSED:
			weapons.pickGuns();
			shield.SetActive(false);
			animator.animate( animator.JUMP_SHOOT_ANIMATION);
			shootGuns(true);
			break;
		case MobileControls.BUTTON_2_PRESSED:
			// Blocking in the air shows the shield but plays no block animation.
			weapons.foldAll();
			shield.SetActive(true);
			shootGuns(false);
			break;	
		case MobileControls.NO_INPUT:
			noShoot();
			if ( !animator.isJumping() )
				animator.animate( animator.AIR_ANIMATION);
			break;
		case MobileControls.LEFT:
			noShoot();
			animator.animate( animator.AIR_LEFT_ANIMATION);
			break;
		case MobileControls.RIGHT:
			noShoot();
			animator.animate( animator.AIR_RIGHT_ANIMATION);
			break;
		default:
			noShoot();
			if ( !animator.isJumping() )
				animator.animate( animator.AIR_ANIMATION);
			break;
		}
	}


	/// <summary>
	/// El jugador muere
	/// </summary>
	public void die(bool right, int effect)
	{	
		// Only the first call has effect, so later hits after death are ignored.
		if ( !dead)
		{
			weapons.foldAll();
			shootGuns(false);
			movement= new Vector3(0,0,0);
			grounded= false;
			
			Transform hip= transform.Find("Hip").transform;
			
			// The legacy Animation component is switched off so its clips no longer move the bones
			// the ragdoll now simulates.
			animation.enabled= false;
			dead= true;
			sounds.playSound( sounds.audio_Die, false);
			
			Camera.main.transform.LookAt( hip);
			
			// right picks the push direction applied to each bone.
			doll.activateRagdoll( right);
			
			GameOver gameOver= GetComponent<GameOver>();
			// The effect code goes to GameOver unchanged; the being-shot sequence passes
			// GameOver.BLOOD.
			gameOver.dieEffect( effect);
		}
	}

	/// <summary>
	/// Determina dispararo o no
	/// </summary>
	/// <param name="shoot">If set to <c>true</c> shoot.</param>
	public void shootGuns( bool shoot)
	{
		if(shoot)
		{
			foreach( Gun gun in guns)
				gun.shoot();
		}
		else
		{
			foreach( Gun gun in guns)
				gun.stopShooting();
		}
	}

	public void lockPlayer( bool locked)
	{
		// The parameter hides the field, so this. is needed to set the field.
		this.input.enabled= !locked;
		this.locked= locked;
	}

	public static GameObject getPlayer()
	{
		return GameObject.Find(NAME);
	}
	/// <summary>
	/// Throws NullReferenceException if no object has the name NAME.
	/// </summary>
	public static MPlayer getPlayerScript()
	{
		return GameObject.Find(NAME).GetComponent<MPlayer>();
	}

}
