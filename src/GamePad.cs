/*
 * A four-way variant of the on-screen pad, always in the bottom-left corner. Only the up, down,
 * left and right cells are active, and the corners and centre report OUT_OF_RANGE. Start fills
 * static fields that the static getInput reads, and OnGUI calls getInput on every GUI event to
 * choose the texture it draws. These statics are separate from ArcadeStick's.
 */
using UnityEngine;
using System.Collections;

public class GamePad : MonoBehaviour {
	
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
	
	private static float CONTROLS_HEIGHT;
	private static float CONTROLS_WIDTH;
	private static float CONTROLS_TOP;
	private static float CONTROLS_LEFT;
	
	private static Rect joyPad;
	
	private Texture2D joystickTexture;
	
	private static ArrayList touchZones = new ArrayList();
	/// <summary>
	/// Evaluated once at type initialisation; it picks the touch path or the mouse path.
	/// </summary>
	private static readonly bool mobile = (SystemInfo.deviceType == DeviceType.Handheld);
	
	// Use this for initialization
	private void Start () {
		// Same sizing as ArcadeStick: on 1920x1080 the pad is 533.3 wide and 490.9 tall, with its
		// top at 589.1. (Screen.width / 2) is integer division.
		CONTROLS_HEIGHT = Screen.height / 2.2f;
		CONTROLS_WIDTH =  (Screen.width / 2) / 1.8f;
		
		CONTROLS_TOP = Screen.height - CONTROLS_HEIGHT;
		CONTROLS_LEFT = 0;
		
		joyPad = new Rect(CONTROLS_LEFT, CONTROLS_TOP, CONTROLS_WIDTH, CONTROLS_HEIGHT);
		
		test(normalTexture, "normalTexture");
		test(upTexture, "upTexture");
		test(downTexture, "downTexture");
		test(leftTexture, "leftTexture");
		test(rightTexture, "rightTexture");
		
		joystickTexture = normalTexture;
		
		// Cells are squares a third of the pad width, 177.8 in that example, and rows step by the
		// same amount.
		var gridUnitWidth = CONTROLS_WIDTH / 3;
		
		var col1 = CONTROLS_LEFT;
		var col2 = col1 + gridUnitWidth;
		var col3 = col1 + gridUnitWidth * 2;
		
		var row1 = CONTROLS_TOP;
		
		// The list is static, so clearing it keeps a repeated Start from stacking a second set of
		// zones.
		touchZones.Clear();
		
		// First row
		touchZones.Add(new CTouchZone(col1, row1, gridUnitWidth, gridUnitWidth, OUT_OF_RANGE));			// Empty
		touchZones.Add(new CTouchZone(col2, row1, gridUnitWidth, gridUnitWidth, UP));			// UP
		touchZones.Add(new CTouchZone(col3, row1, gridUnitWidth, gridUnitWidth, OUT_OF_RANGE));		// Empty
		
		// Second row
		var row2 = row1 + gridUnitWidth;
		touchZones.Add(new CTouchZone(col1, row2, gridUnitWidth, gridUnitWidth, LEFT));		// LEFT
		touchZones.Add(new CTouchZone(col2, row2, gridUnitWidth, gridUnitWidth, OUT_OF_RANGE));				// Empty
		touchZones.Add(new CTouchZone(col3, row2, gridUnitWidth, gridUnitWidth, RIGHT));	// RIGHT
		
		// Third row
		var row3 = row1 + gridUnitWidth * 2;
		
		touchZones.Add(new CTouchZone(col1, row3, gridUnitWidth, gridUnitWidth, OUT_OF_RANGE));		// Empty
		touchZones.Add(new CTouchZone(col2, row3, gridUnitWidth, gridUnitWidth, DOWN));		// DOWN
		touchZones.Add(new CTouchZone(col3, row3, gridUnitWidth, gridUnitWidth, OUT_OF_RANGE));		// Empty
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
	
	
	public static int getInput() {	
		Vector2 point = Vector2.zero;
		
		if (!mobile) {
			if (!Input.GetMouseButton(0)) { return NO_DIRECTION; }
			point = Input.mousePosition;
		} else {
			if(Input.touchCount <= 0) {
				return NO_DIRECTION;
			}
			// Takes the first touch that has not ended or been cancelled, wherever it is. An
			// earlier finger outside every zone therefore gives NO_DIRECTION even while a later
			// finger is on the pad. If no touch qualifies, point keeps Vector2.zero.
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).phase == TouchPhase.Ended || 
				    Input.GetTouch(i).phase == TouchPhase.Canceled){
					continue;
				}
				point = Input.GetTouch(i).position;
				break;
			}
		}
		
		point = new Vector2(point.x,GUIUtil.invertY(point.y));
		
		// The first hit in list order wins. Edges are excluded, so a point on a border between two
		// cells hits neither.
		for(int j = 0; j < touchZones.Count; j++) {
			var zone = touchZones[j] as CTouchZone;
			if(zone.isTouched(point)) {
				return zone.getId();
			}
		}
		return NO_DIRECTION;
	}
	
	private void setTexture() {
		// OUT_OF_RANGE has no case, so touching a corner or the centre leaves the previous texture
		// on screen.
		switch(getInput()) {
			
			case NO_DIRECTION:      //NO_DIRECTION
				joystickTexture = normalTexture;
				break;
			case UP:    //UP
				joystickTexture = upTexture;
				break;
			case UP_LEFT:   //UPLEFT
				joystickTexture = normalTexture;
				break;
			case UP_RIGHT:    //UPRIGHT
				joystickTexture = normalTexture;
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
				joystickTexture = normalTexture;
				break;
			case DOWN_RIGHT:    //DOWN_RIGHT
				joystickTexture = normalTexture;
				break;
				
		}
	}
	
	/// <summary>
	/// A strict test against the whole pad rect in GUI coordinates; the outline counts as outside.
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
