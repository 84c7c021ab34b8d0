using UnityEngine;

/// <summary>
/// An orb to collect: the player who touches it adds one to the HUD's count, and the orb goes.
/// </summary>
public class Orb : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == MPlayer.NAME) {
			other.GetComponent<PlayerHUD>().addCollectable(1);
			Destroy(gameObject);
		}
	}
}
