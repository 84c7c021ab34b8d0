using UnityEngine;

public class PlayerAudio : MonoBehaviour 
{
	public AudioClip audio_Die;
	public AudioClip audio_Jump;
	public AudioClip audio_Land;
	public AudioClip audio_Run;

	// Use this for initialization
	void Start () 
	{
		// The AudioSource is added at runtime, so an AudioSource the object already has would be
		// found first by audio.
		gameObject.AddComponent<AudioSource>();
		audio.playOnAwake= false;
		audio.loop= false;
	}

	public void playSound(AudioClip sound, bool repeat)
	{
		if( sound== null)
			Debug.Log("Sound is null");
		else
		{
			if(!repeat)
			{
				audio.Stop();
				audio.loop= false;
				audio.clip= sound;
				audio.Play();
			}
			else
			{
				// A looping sound is restarted only when the clip changes or it was stopped, so
				// calling this every step for running does not restart it.
				if( audio.clip!= sound || !audio.isPlaying)
				{
					audio.loop= true;
					audio.clip= sound;
					audio.Play();
				}
			}
		}
	}

	public void playSoundImmmediate( AudioClip sound)
	{
		if( sound== null)
			Debug.Log("Sound is null");
		else
		{
			audio.loop= false;
			audio.clip= sound;
			audio.Play();
		}
	}

	public void stopAudio()
	{
		audio.Stop();
	}
}
