/*
 * A walking robot enemy. It stands until startup is called, then walks left while playing its
 * sound, and halts once shoot marks it as killing. On fatal damage it explodes, plays its die
 * animation and is destroyed after 15 seconds. startup and shoot are called by the separate
 * trigger scripts.
 */
using UnityEngine;

public class Robot : Damageable 
{
	public const string ANIM_WALK = "ROB_WALK";
	public const string ANIM_STAND = "ROB_STANCE";
	public const string ANIM_ATTACK = "ROB_SHOOT";
	public const string ANIM_DIE = "ROB_DIE";
	
	private const float ANIM_WALK_SPEED = 1.2f;
	private const float ANIM_ATTACK_SPEED = 0.8f;
	private const float ANIM_DIE_SPEED = 0.2f;

	public GameObject explosion;
	public GameObject laser;

	private CharacterController characterController;
	private float WALK_SPEED = 0.6f;

	private bool dead;
	private bool killing;
	private bool ready;

	protected override void initialize ()
	{
		name = D_NAME;

		explosion.SetActive(false);
		explosion.audio.Stop();

		characterController = GetComponent<CharacterController>();
		gameObject.animation[ANIM_WALK].speed = ANIM_WALK_SPEED;
		gameObject.animation[ANIM_ATTACK].speed = ANIM_ATTACK_SPEED;
		gameObject.animation[ANIM_DIE].speed = ANIM_DIE_SPEED;

		dead = false;
		killing = false;

		ready = false;

		gameObject.animation.Play (ANIM_STAND);
	}

	void Update()
	{
		if (!dead) 
		{
			// Walking needs both ready and not killing; nothing here clears killing once shoot
			// sets it, so the robot stays halted.
			if (!killing && ready) 
			{
				if (!audio.isPlaying) 
				{
					audio.Play();
				}
								
				gameObject.animation.Play (ANIM_WALK);
				characterController.Move (Vector3.left * WALK_SPEED * Time.deltaTime);
			} 
			else 
			{
				if(audio.isPlaying)
				{
					audio.Stop();
				}
			}
		} 
		else 
		{
			gameObject.animation.Play(ANIM_DIE);
		}
	}

	public void shoot()
	{
		killing = true;
	}

	public void startup()
	{
		ready = true;
	}

	public override bool damage (int damage)
	{
		if (isDead(damage)) 
		{
			// The dead flag limits the explosion and destruction to the first fatal hit.
			if (!dead)
			{
				if (characterController != null)
				{
					Destroy(characterController);
				}

				explosion.SetActive (true);
				explosion.audio.Play();

				gameObject.animation.Play (ANIM_DIE);
				if (audio.isPlaying)
				{
					audio.Stop ();
				}
				// The ShootRange child is removed at death; the body stays for 15 seconds, and
				// Update keeps playing the die animation meanwhile.
				Destroy (transform.Find ("ShootRange").gameObject);
				Destroy (gameObject, 15);
			}
			dead = true;
		}
		return true;	
	}
}
