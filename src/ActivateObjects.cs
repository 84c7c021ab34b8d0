/*
 * Hides the listed objects at start and shows them when C_PLAYER enters or leaves this trigger, as
 * onEnter picks, then removes the trigger.
 */
using UnityEngine;

public class ActivateObjects : MonoBehaviour 
{
	public GameObject[] objectsToActivate;
	public bool onEnter=true;
	public bool destroyOnExit=true;

	void Start()
	{
		foreach(GameObject o in objectsToActivate)
		{
			o.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "C_PLAYER" && onEnter)
		{
			foreach(GameObject o in objectsToActivate)
			{
				o.SetActive(true);
			}
			// The trigger is removed at once, so the exit handler never fires after an enter
			// activation.
			Destroy(gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name == "C_PLAYER")
		{
			if(!onEnter)
			{
				foreach(GameObject o in objectsToActivate)
				{
					o.SetActive(true);
				}
			}

			if(destroyOnExit)
			{
				Destroy(gameObject);
			}
		}
	}
}
