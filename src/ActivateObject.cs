using UnityEngine;

/* 
 * This code is used when a GameObject is activated after entering a trigger object.
 * Designed to be attached to a Trigger
 */

public class ActivateObject : MonoBehaviour 
{
	public GameObject objectToActivate; // object we want to activate.
	public bool animate;
	public string animation_name;

	public bool destroyOnExit;
	public float destroyTime;

	public float animation_speed = 1;

	public bool onEnter = true; // when should this object be activated? On enter or on exit?
	
	/// <summary>
	/// Hidden at start so the target only appears once the player crosses the trigger.
	/// </summary>
	void Start()
	{
		objectToActivate.SetActive (false);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Matches the player by object name only, so the player object must be named exactly
		// C_PLAYER.
		if (other.gameObject.name == "C_PLAYER" && onEnter)
		{
			activate ();
		} 
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name == "C_PLAYER")
		{
			if(!onEnter)
			{
				activate ();
			}

			// Runs on every player exit, so with onEnter false the object is shown and the timed
			// destruction starts on the same exit.
			if(destroyOnExit)
			{
				Destroy(objectToActivate, destroyTime);
				Destroy (gameObject, destroyTime);
			}
		}
	}
	
	/* Activate the specified GameObject.
	 */
	void activate()
	{
		objectToActivate.SetActive (true);

		if(animate)
		{
			// The clip named by animation_name must exist on the target's Animation component; it
			// loops at animation_speed.
			objectToActivate.animation[animation_name].wrapMode = WrapMode.Loop;
			objectToActivate.animation.Play (animation_name);
			objectToActivate.animation [animation_name].speed = animation_speed;
		}
	}
}
