/*
 * Base for shootable objects: Start renames the object SHOOTABLE before initialize, and isDead
 * subtracts damage while life is positive.
 */
using UnityEngine;

public class Damageable : MonoBehaviour 
{
	public const string D_NAME = "SHOOTABLE";

	public int life;

	void Start()
	{
		name = D_NAME;
		initialize();
	}

	protected virtual void initialize()
	{
	}

	public virtual bool damage(int damage)
	{
		return false;
	}

	public bool isDead(int damage)
	{
		if(life > 0)
		{
			life -= damage;
		}
		return life <= 0;
	}
}
