/*
 * Draws a nine-cell directional pad in a bottom corner of the screen and turns the mouse or a
 * touch into one of the direction codes below. Start sizes the pad from the screen, lays out the
 * cell zones and caches whether the device is handheld, all in static fields. Because the static
 * getInput reads those fields, it gives NO_DIRECTION until Start has run. OnGUI calls getInput on
 * every GUI event to choose the texture it then draws, and GameInput reads the same codes.
 */
using UnityEngine;
using System.Collections;

public class ArcadeStick : MonoBehaviour {
	
	/// <summary>
	/// Given to the centre cell. setTexture has no case for it, so touching the centre keeps
	/// whatever texture was shown before.
	/// </summary>
	public const int OUT_OF_RANGE = -1;
	
	public const int NO_DIRECTION = 0;
	public const int UP = 1;
	public const int UP_LEFT = 2;
	public const int UP_RIGHT = 3;
	public const int LEFT = 4;
	public const int RIGHT = 5;
	public const int DOWN = 6;
	public const int DOWN_LEFT = 7;
	public const int DOWN_RIGHT = 8;
	
	public Texture2D normalTexture;
	public Texture2D upTexture;
	public Texture2D downTexture;
	public Texture2D leftTexture;
	public Texture2D rightTexture;
	public Texture2D upLeftTexture;
	public Texture2D upRightTexture;
	public Texture2D downLeftTexture;
	public Texture2D downRightTexture;
	
	private static float CONTROLS_HEIGHT;
	private static float CONTROLS_WIDTH;
	private static float CONTROLS_TOP;
	private static float CONTROLS_LEFT;
	
	private static Rect joyPad;
	
	/// <summary>
	/// When false, the four corner cells report NO_DIRECTION instead of a diagonal.
	/// </summary>
	public bool diagonals = true;
	/// <summary>
	/// When false, Start moves the pad against the right screen edge.
	/// </summary>
	public bool left = true;
	
	private Texture2D joystickTexture;
	
	private static ArrayList touchZones = new ArrayList();
	private static bool mobile; 

	// Use this for initialization
	private void Start () {
		// On a 1920x1080 screen the height is 1080 / 2.2 = 490.9, the width is (1920 / 2) / 1.8 =
		// 533.3 and the top is 1080 - 490.9 = 589.1; with left false the pad starts at 1920 -
		// 533.3 = 1386.7. Screen.width / 2 is integer division, so an odd width loses half a pixel
		// first.
		CONTROLS_HEIGHT = Screen.height / 2.2f;
		CONTROLS_WIDTH =  (Screen.width / 2) / 1.8f;
		
		CONTROLS_TOP = Screen.height - CONTROLS_HEIGHT;
		CONTROLS_LEFT = 0;
		if(!left){
			CONTROLS_LEFT = Screen.width - CONTROLS_WIDTH;
		}
		
		joyPad = new Rect(CONTROLS_LEFT, CONTROLS_TOP, CONTROLS_WIDTH, CONTROLS_HEIGHT);
		
		test(normalTexture, "normalTexture");
		test(upTexture, "upTexture");
		test(downTexture, "downTexture");
		test(leftTexture, "leftTexture");
		test(rightTexture, "rightTexture");
		
		joystickTexture = normalTexture;
		
		// Cells are squares a third of the pad width, 177.8 in that example, and rows step by the
		// same amount, so the grid is as tall as the pad is wide rather than CONTROLS_HEIGHT.
		var gridUnitWidth = CONTROLS_WIDTH / 3;
		
		var col1 = CONTROLS_LEFT;
		var col2 = col1 + gridUnitWidth;
		var col3 = col1 + gridUnitWidth * 2;
		
		var row1 = CONTROLS_TOP;
		
		// The list is static, so clearing it makes a repeated Start rebuild the nine zones instead
		// of adding nine more.
		touchZones.Clear();
		
		// First row
		
		touchZones.Add(new CTouchZone(col2, row1, gridUnitWidth, gridUnitWidth, UP));
		if(diagonals) {
			touchZones.Add(new CTouchZone(col1, row1, gridUnitWidth, gridUnitWidth, UP_LEFT));
			touchZones.Add(new CTouchZone(col3, row1, gridUnitWidth, gridUnitWidth, UP_RIGHT));
		} else {
			touchZones.Add(new CTouchZone(col1, row1, gridUnitWidth, gridUnitWidth, NO_DIRECTION));
			touchZones.Add(new CTouchZone(col3, row1, gridUnitWidth, gridUnitWidth, NO_DIRECTION));
		}
		
		// Second row
		var row2 = row1 + gridUnitWidth;
		touchZones.Add(new CTouchZone(col1, row2, gridUnitWidth, gridUnitWidth, LEFT));
		touchZones.Add(new CTouchZone(col2, row2, gridUnitWidth, gridUnitWidth, OUT_OF_RANGE));
		touchZones.Add(new CTouchZone(col3, row2, gridUnitWidth, gridUnitWidth, RIGHT));
		
		// Third row
		var row3 = row1 + gridUnitWidth * 2;
		
		touchZones.Add(new CTouchZone(col2, row3, gridUnitWidth, gridUnitWidth, DOWN));
		if(diagonals) {
			touchZones.Add(new CTouchZone(col1, row3, gridUnitWidth, gridUnitWidth, DOWN_LEFT));
			touchZones.Add(new CTouchZone(col3, row3, gridUnitWidth, gridUnitWidth, DOWN_RIGHT));
		} else {
			touchZones.Add(new CTouchZone(col1, row3, gridUnitWidth, gridUnitWidth, NO_DIRECTION));
			touchZones.Add(new CTouchZone(col3, row3, gridUnitWidth, gridUnitWidth, NO_DIRECTION));
		}
		
		mobile = (SystemInfo.deviceType == DeviceType.Handheld);
	}	
	
	private void test(Texture2D p_texture, string name) {
		if(p_texture == null) {
			Debug.LogError("Texture " + name + " not found");
		}
	}
	
	
	private void OnGUI() {
		setTexture();
		GUI.DrawTexture(joyPad, joystickTexture, ScaleMode.StretchToFill, true, 255);
	}
	
	
	/// <summary>
	/// The first touch that has not ended or been cancelled and lies on the pad is tested, so a
	/// finger on a button does not hide the one on the stick. If there is none, point stays at
	/// zero, the bottom-left corner after the Y flip, which no zone holds since edges are excluded.
	/// </summary>
	public static int getInput() {	
		Vector2 point = Vector2.zero;
		
		if (!mobile) {
			if (!Input.GetMouseButton(0)) { return NO_DIRECTION; }
			point = Input.mousePosition;
		} else {
			if(Input.touchCount <= 0) {
				return NO_DIRECTION;
			}
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).phase == TouchPhase.Ended || 
				    Input.GetTouch(i).phase == TouchPhase.Canceled){
					continue;
				}
				// isTouched compares against joyPad in GUI space, so the touch is converted with
				// invertCoords for that test. The raw position is kept and is flipped below, the
				// same way as the mouse position.
				if (isTouched(GUIUtil.invertCoords(Input.GetTouch(i).position))) {
					point = Input.GetTouch(i).position;
					break;
				}
			}
		}
		
		point = new Vector2(point.x,GUIUtil.invertY(point.y));
		
		// Zones are tried in list order and the first hit wins. Edges are excluded, so a point
		// exactly on a shared border, such as x equal to col2, lies in neither neighbour and
		// yields NO_DIRECTION.
		for(int j = 0; j < touchZones.Count; j++) {
			var zone = touchZones[j] as CTouchZone;
			if(zone.isTouched(point)) {
				return zone.getId();
			}
		}
		return NO_DIRECTION;
	}

	private static float invertY(float y_val) {
		return Screen.height - y_val;
	}
	
	
	private void setTexture() {
		switch(getInput()) {
			
			case NO_DIRECTION:      //NO_DIRECTION
				joystickTexture = normalTexture;
				break;
			case UP:    //UP
				joystickTexture = upTexture;
				break;
			case UP_LEFT:   //UPLEFT
				joystickTexture = upLeftTexture;
				break;
			case UP_RIGHT:    //UPRIGHT
				joystickTexture = upRightTexture;
				break;
			case LEFT:   //LEFT
				joystickTexture = leftTexture;
				break;
			case RIGHT:    //RIGHT
				joystickTexture = rightTexture;
				break;
			case DOWN:   //DOWN
				joystickTexture = downTexture;
				break;
			case DOWN_LEFT:    //DOWN_LEFT
				joystickTexture = downLeftTexture;
				break;
			case DOWN_RIGHT:    //DOWN_RIGHT
				joystickTexture = downRightTexture;
				break;
				
		}
	}
	
	/// <summary>
	/// Strict bounds, as in CTouchZone: a point on the pad outline counts as outside. Expects GUI
	/// coordinates, the same space joyPad was built in.
	/// </summary>
	public static bool isTouched(Vector2 point) {
		var isWX = point.x > joyPad.xMin && point.x < joyPad.xMax;
		var isHY = point.y > joyPad.yMin && point.y < joyPad.yMax;

		if(isWX && isHY){
			return true;
		}
		return false;
	}
}
