using UnityEngine;

/// <summary>
/// Ground enemy that walks toward the player along x and turns into a ragdoll when killed.
/// </summary>
public abstract class Enemy : Damageable 
{	
	public const string NAME = "C_ENEMY";
	public const float LEFT = 270;
	public const float RIGHT = 90;

	public GameObject model;
	public AudioClip dieAudio;
	public GameObject blood;
	public Transform bleedPoint;

	protected CharacterController characterController;
	protected Vector3 gravity;

	// Used to keep the character on a 2.5D plane
	protected float Z_INDEX;

	// Animation names
	protected string ANIM_WALK; 			// Normal walk
	protected string ANIM_WALK_CLOSE; 	// Walk animation when an enemy is close from player
	protected string ANIM_ATTACK; 		// Keep attacking
	
	// Animation speed
	protected float ANIM_WALK_SPEED;
	protected float ANIM_ATTACK_SPEED;
	
	protected float attackRange;

	// Speed of the character (When he's walking!)
	protected float WALK_SPEED;

	// used with ragdoll
	protected bool dead;

	// bones
	private Component[] boneRig;
	private Component[] boneColliders;
	
	/// <summary>
	/// Subclasses set this, but the shown code never reads it; the melee kill below always passes
	/// 3.
	/// </summary>
	protected int damageToPlayer = 3;

	public void Start()
	{
		name = NAME;
		dead = false;

		characterController = GetComponent<CharacterController>();
		
		// Bone rigidbodies and colliders are gathered once here; ragdoll toggling uses only these
		// arrays.
		boneRig = model.GetComponentsInChildren<Rigidbody>();
		boneColliders = model.GetComponentsInChildren<Collider>();

		// ragdoll
		deActivateRagdoll();

		// The animation names must be set before the speeds are applied, since the speeds are
		// looked up by name.
		initAnimationValues();
		initAnimationSpeeds();

		// Each enemy adds its own AudioSource, which playAudio relies on.
		gameObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.loop = false;

		dead = false;
		// The depth is locked to the player's depth at spawn so both share one plane.
		Z_INDEX = MPlayer.getPlayer().transform.position.z;
		model.animation.Play(ANIM_WALK);
	}

	protected void deActivateRagdoll()
	{
		foreach(Collider col in boneColliders)
		{
			col.isTrigger = true;
		}
		
		foreach(Rigidbody rig in boneRig)
		{
			rig.isKinematic = true;
		}
	}
	
	protected void activateRagdoll()
	{
		foreach(Collider col in boneColliders)
		{
			col.isTrigger = false;
		}
		
		foreach(Rigidbody rig in boneRig)
		{
			rig.isKinematic = false;
		}

		// We are obliged to do that, the zombie tend to
		// rotate on the z index, we don't want that!
		foreach(Rigidbody rig in boneRig)
		{
			// A tiny push along x only, keeping the ragdoll's fall in the x/y plane.
			rig.AddForce(0.01f, 0, 0);
		}
	}

    public abstract void initAnimationValues();
	
	private void initAnimationSpeeds()
	{
		model.animation[ANIM_WALK].speed = ANIM_WALK_SPEED;
		model.animation[ANIM_ATTACK].speed = ANIM_ATTACK_SPEED;
	}
	
	void Update()
	{
		if(!dead)
		{
			// Horizontal offset between this and the player
			float diff = transform.position.x - MPlayer.getPlayer().transform.position.x;

			// Get distance between this and the player
			float distanceToPlayer = Vector3.Distance(MPlayer.getPlayer().transform.position, transform.position);

			// A negative offset means the player is to the right, e.g. enemy x 3 and player x 5
			// gives diff -2, so right is true.
			bool right = diff < 0;
			// Check if player is attackable
			if(distanceToPlayer > attackRange)
			{
				walk(right);
			}
			else
			{
				model.animation.Play(ANIM_ATTACK);
				// Contact kills the player outright and repeats every frame while the enemy stays
				// in range.
				MPlayer.getPlayerScript().die(true, GameOver.BLOOD);
			}
		}
	}

	/* When the zombie is shoot (With a shootable)
	 */
	public override bool damage(int damage)
	{
		// Blood appears on every hit, including hits after death, and the clone is removed after
		// 0.5 s.
		GameObject bloodClone = Instantiate(blood, bleedPoint.position, bleedPoint.rotation) as GameObject;
		bloodClone.transform.parent = bleedPoint;
		Destroy(bloodClone, 0.5f);

		if (isDead(damage)) 
		{
			if(!dead)
			{
				playAudio(dieAudio);

				if (characterController != null)
				{
					// The controller is removed so it stops colliding while the ragdoll bones take
					// over.
					Destroy(characterController);
				}
							
				// Make the character die!
				model.animation.enabled = false;
				activateRagdoll();

				// The body stays for 60 s before being removed.
				Destroy(gameObject, 60);
			}
			dead = true;
		}
		return true;	
	}

	// Play the given sound effect
	private void playAudio(AudioClip sound)
	{
		if(sound == null)
		{
			Debug.Log("Sound is null");
		}
		if(!audio.isPlaying)
		{
			audio.clip = sound;
			audio.Play();
		}
	}

	protected void walk(bool right)
	{
		Quaternion rotationLeftOrRight;
		Vector3 left_or_right;
		
		if(right)
		{
			rotationLeftOrRight = Quaternion.AngleAxis(RIGHT, Vector3.up);
			left_or_right = Vector3.right * WALK_SPEED;
		}
		else
		{
			rotationLeftOrRight = Quaternion.AngleAxis(LEFT, Vector3.up);
			left_or_right = Vector3.left * WALK_SPEED;
		}
		// With factor 2.5 the Slerp overshoots its target rather than easing toward it.
		model.transform.rotation = Quaternion.Slerp(model.transform.rotation, rotationLeftOrRight, 0.1f * 25);
		
		// Gravity builds only while airborne and resets to zero on landing, so fall speed grows
		// each frame in the air.
		if(!characterController.isGrounded)
		{
			gravity += Physics.gravity * Time.deltaTime;
		}
		else
		{
			gravity = Vector3.zero;
		}
		
		model.animation.Play(ANIM_WALK); 
		
		Vector3 moveAmount = (left_or_right + gravity) * Time.deltaTime;
		characterController.Move(moveAmount);	
		
		// Pins z after moving, so collisions cannot push the enemy off the play plane.
		transform.position = new Vector3(transform.position.x, transform.position.y, Z_INDEX);
	}
}
