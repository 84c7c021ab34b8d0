/*
 * Combines a joystick pad at the bottom-left and two buttons at the bottom-right into one
 * component whose getMove returns a single code. getMove checks the keyboard first. It then tests
 * the mouse or the first active touch against eleven zones, nine pad cells and two buttons, and
 * updates the textures as it goes. OnGUI only draws, so the images change only when something
 * calls getMove; Test does this on every GUI event.
 */
using UnityEngine;
using System.Collections;

public class MobileControls : MonoBehaviour {
	public const int NO_INPUT = 0;
	public const int OUT_OF_RANGE = -10;
	public const int UP = 1;
	public const int DOWN = -1;
	public const int LEFT = -4;
	public const int RIGHT = 6;
	public const int BUTTON_1_PRESSED = 30;
	public const int BUTTON_2_PRESSED = 45;
	/// <summary>
	/// These equal a direction plus a button: UP 1 + BUTTON_1_PRESSED 30 = 31, and DOWN -1 +
	/// BUTTON_2_PRESSED 45 = 44.
	/// </summary>
	public const int UP_BUTTON_1_PRESSED = 31;
	public const int DOWN_BUTTON_1_PRESSED = 29;
	public const int UP_BUTTON_2_PRESSED = 46;
	public const int DOWN_BUTTON_2_PRESSED = 44;
	
	public Texture2D normalTexture;
	public Texture2D upTexture;
	public Texture2D downTexture;
	public Texture2D leftTexture;
	public Texture2D rightTexture;
	
	public Texture2D Button1Normal;
	public Texture2D Button1Pressed;
	private Texture2D Button1Texture;
	
	public Texture2D Button2Normal;
	public Texture2D Button2Pressed;
	private Texture2D Button2Texture;
	
	private bool buttonsEnabled;
		
	private static Rect button1Rect;
	private static Rect button2Rect;
	
	private static ArrayList touchZones = new ArrayList();
	
	private static Rect joyPad;
	
	private Texture2D joystickTexture;
	
	private void Start () {
		
		test(Button1Normal, "Button1Normal");
		test(Button1Pressed, "Button1Pressed");
		test(Button2Normal, "Button2Normal");
		test(Button2Pressed, "Button2Pressed");
		
		test(normalTexture, "normalTexture");
		test(upTexture, "upTexture");
		test(downTexture, "downTexture");
		test(leftTexture, "leftTexture");
		test(rightTexture, "rightTexture");
		
		// Buttons

		var width = Screen.width / 4.2f;
		var buttonPadding = GUIUtil.getWPercent(0.8f);

		var x = Screen.width - width - (buttonPadding * 4);
		
		var halfWidth = width / 2f;
		var y = Screen.height - halfWidth - (buttonPadding * 4);
		
		var x2 = x + halfWidth + buttonPadding;
		
		button1Rect = new Rect(x, y, halfWidth, halfWidth);
		button2Rect = new Rect(x2, y, halfWidth, halfWidth);
		
		Button1Texture = Button1Normal;
		Button2Texture = Button2Normal;
		
		// Joypad

		var height = Screen.height / 2.2f;
		// Screen.width / 2 is integer division; each cell is a square of side joyPadWidth / 3.
		var joyPadWidth = (Screen.width / 2) / 1.8f;
		
		var top = Screen.height - height;
		
		var padLeft = 0f;
		
		joyPad = new Rect(padLeft, top, joyPadWidth, height);
		
		joystickTexture = normalTexture;
		
		var col1 = padLeft;
		var col2 = col1 + joyPadWidth / 3;
		var col3 = col1 + (joyPadWidth / 3) * 2;
		
		var row1 = top;
		
		touchZones.Clear();
		
		// First row
		
		touchZones.Add(new CTouchZone(col1, row1, joyPadWidth / 3, joyPadWidth / 3, UP));
		// The whole top row reports UP, and the whole bottom row plus the centre report DOWN. Only
		// the two outer middle cells give LEFT or RIGHT.
		touchZones.Add(new CTouchZone(col2, row1, joyPadWidth / 3, joyPadWidth / 3, UP));			// UP
		touchZones.Add(new CTouchZone(col3, row1, joyPadWidth / 3, joyPadWidth / 3, UP));
		
		// Second row
		var row2 = row1 + joyPadWidth / 3;
		touchZones.Add(new CTouchZone(col1, row2, joyPadWidth / 3, joyPadWidth / 3, LEFT));		// LEFT
		touchZones.Add(new CTouchZone(col2, row2, joyPadWidth / 3, joyPadWidth / 3, DOWN));
		touchZones.Add(new CTouchZone(col3, row2, joyPadWidth / 3, joyPadWidth / 3, RIGHT));	// RIGHT
		
		// Third row
		var row3 = row1 + (joyPadWidth / 3) * 2;
		
		touchZones.Add(new CTouchZone(col1, row3, joyPadWidth / 3, joyPadWidth / 3, DOWN));
		touchZones.Add(new CTouchZone(col2, row3, joyPadWidth / 3, joyPadWidth / 3, DOWN));		// DOWN
		touchZones.Add(new CTouchZone(col3, row3, joyPadWidth / 3, joyPadWidth / 3, DOWN));
		
		// The button zones reuse the drawn rects' position and size, so the hit area matches the
		// image. They come after the pad cells, so a pad cell wins where the two overlap.
		touchZones.Add(new CTouchZone(x, y, halfWidth, halfWidth, BUTTON_1_PRESSED));
		touchZones.Add(new CTouchZone(x2, y, halfWidth, halfWidth, BUTTON_2_PRESSED));
	
		buttonsEnabled = true;
	}
	
	
	private void test(Texture2D p_texture, string name) {
		if(p_texture == null) {
			Debug.LogError("Texture " + name + " not found");
		}
	}
	
	
	/// <summary>
	/// Keys are checked first, in the order up, down, left, right, Q, E. The first held key returns
	/// at once without calling setTexture, so the drawn images stay as the mouse or touch last set
	/// them.
	/// </summary>
	public int getMove() {
		if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) {
			return MobileControls.UP;
		}
		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) {
			return MobileControls.DOWN;
		}
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
			return MobileControls.LEFT;
		}
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
			return MobileControls.RIGHT;
		}
		if (Input.GetKey(KeyCode.Q)) {
			return MobileControls.BUTTON_1_PRESSED;
		}
		if (Input.GetKey(KeyCode.E)) {
			return MobileControls.BUTTON_2_PRESSED;
		}
		var point = Vector2.zero;
		
		// Chosen on each call by whether any touch exists, not by device type; with no touch the
		// mouse is read.
		var mobile = (Input.touchCount > 0);
		
		if (!mobile) {
			if (!Input.GetMouseButton(0)){ 
				setTexture(NO_INPUT);
				return NO_INPUT; 
			}
			point = Input.mousePosition;
		} else {
			if (Input.touchCount <= 0) {
				setTexture(NO_INPUT);
				return NO_INPUT;
			}
			// The first touch that has not ended or been cancelled is used; if no touch qualifies,
			// point keeps Vector2.zero.
			for (int i = 0; i < Input.touchCount; i++) {
				TouchPhase phase = Input.GetTouch(i).phase;
				if (phase == TouchPhase.Ended || 
				    phase == TouchPhase.Canceled){
					continue;
				}
				point = Input.GetTouch(i).position;
				break;
			}
		}
		
		point = new Vector2(point.x,GUIUtil.invertY(point.y));
		
		// The first zone hit wins. A miss returns NO_INPUT without calling setTexture, so the
		// images from the last hit stay.
		foreach(var id in touchZones) {
			var zone = id as CTouchZone;
			if(zone.isTouched(point)) {
				setTexture(zone.getId());
				return zone.getId();
			}
		}
		return NO_INPUT;
	}
	
	private void OnGUI() {
		if(buttonsEnabled) {
			GUI.DrawTexture(joyPad, joystickTexture, ScaleMode.StretchToFill, true, 255);
			GUI.DrawTexture(button1Rect, Button1Texture, ScaleMode.StretchToFill, true, 255);
			GUI.DrawTexture(button2Rect, Button2Texture, ScaleMode.StretchToFill, true, 255);
		}	
	}
	/// <summary>
	/// Direction cases reset both buttons to normal, but a button case changes only that button's
	/// image. After LEFT and then button 1, for example, the pad still shows leftTexture.
	/// </summary>
	private void setTexture(int input) {
		switch(input) {
			
			case NO_INPUT:
			
				joystickTexture = normalTexture;
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				break;
				
			case UP:   
			
				joystickTexture = upTexture;
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				break;
				
			case LEFT:   
				
				joystickTexture = leftTexture;
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				break;

			case RIGHT:  
				
				joystickTexture = rightTexture;
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				break;

			case DOWN:
				
				joystickTexture = downTexture;
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				break;
				
			case BUTTON_1_PRESSED: 
				
				Button1Texture = Button1Pressed;
				
				break;
				
			case BUTTON_2_PRESSED: 
			
				Button2Texture = Button2Pressed;
				
				break;
				
		}
	}
}
