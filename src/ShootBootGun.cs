/*
 * Turns on a cannon with its sound when C_PLAYER's root enters. The player dies unless shielded;
 * if shielded, this object is destroyed after 3.2 seconds.
 */
using UnityEngine;

public class ShootBootGun : MonoBehaviour 
{
	public GameObject cannon;

	void Start () 
	{
		cannon.audio.Stop();
		cannon.SetActive(false);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.gameObject.name == "C_PLAYER")
		{
			cannon.SetActive(true);
			cannon.audio.Play();

			Debug.Log(other.gameObject.name);

			MPlayer player = MPlayer.getPlayerScript();
			if(!player.isShield())
			{
				MPlayer.getPlayerScript().die(false, GameOver.BLOOD);
			}
			else
			{
				Destroy(gameObject, 3.2f);
			}
		}
	}
}
