using UnityEngine;

public class Gun : MonoBehaviour 
{
	public AudioClip shootSound;

	private GameObject fire;

	private int GUN_DAMAGE = 3;
	private float SHOOT_RANGE = 16;
	
	void Start()
	{
		gameObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.loop = false;
		audio.clip = shootSound;

		// Takes the last child as the muzzle effect, so the gun needs at least one child and the
		// flash must be last.
		fire = gameObject.transform.GetChild(transform.childCount - 1).gameObject;
		
		if(fire != null)
		{
			fire.SetActive(false);
		}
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
	
	/* Shoot method, because all enemies are with 
	 * the same z position, we don't need to raycast
	 * into another direction that Vector3.right.
	 */ 
	public bool shoot()
	{	
		if(!audio.isPlaying)
		{
			audio.Play();
		}

		fire.SetActive(true);

		RaycastHit hit;
		// Casts only along world +x, so it can hit only targets to the gun's right within 16
		// units.
		if (Physics.Raycast(transform.position, Vector3.right, out hit, SHOOT_RANGE))
		{
			// Only objects whose root is renamed SHOOTABLE or C_ENEMY take damage; anything else
			// in the ray's path blocks the shot.
			if(hit.transform.root.gameObject.name == Damageable.D_NAME || hit.transform.root.gameObject.name == Enemy.NAME)
			{				
				Damageable d = hit.transform.root.gameObject.GetComponent<Damageable>();
				
				
				if(d != null)
				{
					d.damage(GUN_DAMAGE);
				}
			}
		}
		
		// Always returns false, whatever was hit.
		return false;
	}

	public void stopShooting()
	{
		if (fire.activeSelf) 
		{
			fire.SetActive(false);
		}
	}
}
