using UnityEngine;

/// <summary>
/// Sits on the level's music object, whose AudioSource plays the music.
/// </summary>
public class MusicHandler : MonoBehaviour {

	public void stopMusic () {
		audio.Stop();
	}
}
