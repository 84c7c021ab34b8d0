/*
 * When C_PLAYER's root enters this trigger, the Robot on this object's root starts walking.
 */
using UnityEngine;

public class RobotStart : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.gameObject.name == "C_PLAYER") 
		{
			GameObject robot = gameObject.transform.root.gameObject;
			robot.GetComponent<Robot>().startup();
		}
	}
}
