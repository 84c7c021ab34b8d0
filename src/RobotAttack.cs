/*
 * A trigger in the robot's hierarchy. When C_PLAYER's root enters, it halts the root Robot, plays
 * its shoot animation, turns on both cannons with sound and calls the player's shootScene.
 */
using UnityEngine;

public class RobotAttack : MonoBehaviour 
{
	public GameObject cannon1;
	public GameObject cannon2;

	void Start()
	{
		cannon1.audio.Stop();
		cannon2.audio.Stop();

		cannon1.SetActive (false);
		cannon2.SetActive (false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.gameObject.name == "C_PLAYER") 
		{				
			GameObject robot = gameObject.transform.root.gameObject;
			robot.GetComponent<Robot>().shoot();
			robot.animation.Play ("ROB_SHOOT");
			
			cannon1.SetActive (true);
			cannon2.SetActive (true);

			cannon1.audio.Play ();
			cannon2.audio.Play ();

			MPlayer.getPlayerScript().shootScene();
		}
	}
}
