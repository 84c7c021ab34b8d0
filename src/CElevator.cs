using UnityEngine;

/// <summary>
/// Script to manage the animations and functionality of the elevator.
/// </summary>
public class CElevator : MonoBehaviour {

	#region Constants
	// Direction of the elevator.
	private const int DOWN = 1;
	private const int UP = 2;
	
	// States of the elevator.
	private const int STOPPED = 0;
	private const int MOVING = 1;
	
	private const float stopRange = 200.0f;
	private const float speed = 0.5f;
	#endregion
	
	#region Public parameters
	// Transform markers for start and end of elevator.
	public Transform up;
	public Transform down;
	#endregion
	
	#region Private members
	// Transform of the elevator.
	private Transform lift;

	// Elevator direction and state.
	private int direction;
	private int state;

	// Flag to check if player is in range.
	private bool enter;
	#endregion
	
	#region MonoBehaviour functions
	void Start () {
		state = STOPPED;
		enter = false;
		// Moving this object's parent also carries this trigger along with the lift.
		lift = transform.parent;
	}
	void Update () {
		if (state == MOVING) {
			if (direction == DOWN) {
				moveDown();
			}
			else {
				moveUp();
			}
		}
		else if (enter) {
			int val = GameInput.getInput();
			if (val == GameInput.UP || val == GameInput.DOWN) {
				if (val == GameInput.UP) {
					direction = UP;
				}
				else {
					direction = DOWN;
				}
				// The player stays locked until moveUp or moveDown reaches its marker.
				MPlayer.getPlayerScript().lockPlayer(true);
				state = MOVING;
			}
		}
	}
	
	void OnGUI () {
		GUI.skin.label.fontSize = Mathf.RoundToInt(Screen.height * 0.05f);
		if (enter) {
			Rect rect = new Rect(0.0f, Screen.height/2, Screen.width, Screen.height/2);
			GUI.Label(rect, "Press UP or DOWN to activate");
		}
	}
	#endregion
	
	#region Collision event functions
	// Checks if the player enters the elevator region and sets the flag.
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "C_PLAYER") {
			enter = true;
			// Parenting the player to the lift carries them along as it moves.
			other.transform.parent = lift;
		}
	}
	
	// Checks if the player leaves the trigger region and clears the flag.
	void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "C_PLAYER") {
			enter = false;
			other.gameObject.transform.parent = null;
		}
	}
	#endregion
	
	#region Private functions
	/// <summary>
	/// Moves the elevator up.
	/// </summary>
	private void moveUp() {
		// Each frame covers half the remaining gap, so the lift slows near the end: a 4-unit gap
		// becomes 2, then 1.
		lift.position = Vector3.Lerp(lift.position, up.position, speed);
		// Scaling by 200 and rounding stops the lift once its height is within about 0.0025 of the
		// marker: 1.998 and 2.0 both round to 400. Only height is compared.
		float a = Mathf.Round(lift.position.y * stopRange);
		float b = Mathf.Round(up.position.y * stopRange);
		if (a == b) {
			state = STOPPED;
			MPlayer.getPlayerScript().lockPlayer(false);
		}
	}
	
	/// <summary>
	/// Moves the elevator down.
	/// </summary>
	private void moveDown() {
		lift.position = Vector3.Lerp(lift.position, down.position, speed);
		float a = Mathf.Round(lift.position.y * stopRange);
		float b = Mathf.Round(down.position.y * stopRange);
		if (a == b) {
			state = STOPPED;
			MPlayer.getPlayerScript().lockPlayer(false);
		}
	}
	#endregion
	
}
