/*
 * A stationary turret that keeps its bot_Gun child aimed at C_PLAYER each frame and, once life
 * reaches zero, shows its explosion and destroys itself.
 */
using UnityEngine;

public class BotGun : Damageable 
{
	private bool dead;

	public GameObject explosion;
	private Transform player;
	private Transform gun;

	protected override void initialize ()
	{
		dead = false;
		player = GameObject.Find("C_PLAYER").transform;
		gun = transform.Find("bot_Gun").transform;
	}

	void Update()
	{
		gun.LookAt(player);
	}

	public override bool damage (int damage)
	{
		if (isDead(damage)) 
		{
			if(!dead)
			{
				explosion.SetActive(true);
				explosion.audio.Play();
				Destroy(gameObject);
			}
			dead = true;
		}
		return true;	
	}
}
