/*
 * Keeps the main camera on the player's x on each physics step and raises it only when the player
 * climbs. It finds the player by MPlayer.NAME once, storing the floor height at that moment, and
 * keeps the camera's own z.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour 
{

	float playerTop;
	float offsetY= 1.4F;

	GameObject player= null;
	float playerFloor;
	float defaultHeight;
	// Use this for initialization
	void Start () 
	{
		player= null;
		defaultHeight= Camera.main.transform.position.y;
	}

	void initialize()
	{
		if( player== null)
		{
			player= GameObject.Find(MPlayer.NAME);

			playerFloor= player.transform.position.y;
		}
	}

	void FixedUpdate () 
	{
		initialize();
		
		float playerX= player.transform.position.x;
		// Example with defaultHeight 2: at 3 above the floor, 2 + 3 - 1.4 = 3.6; at 1 above, 1.6
		// is clamped to 2, so the camera rises only once the player is more than 1.4 above the
		// floor.
		float newHeight= player.transform.position.y- playerFloor;
		float height= defaultHeight;

		float topLimit= newHeight;
		if( topLimit> 0)
		{
			height= height+ topLimit- offsetY;
			height= height< defaultHeight? defaultHeight : height;
		}


		Vector3 newPosition= new Vector3( playerX, height, Camera.main.transform.position.z);
		Camera.main.transform.position= newPosition;
	}
}
