/*
 * Draws four square buttons in a two-by-two block at the bottom-right of the screen and reports
 * which one the mouse or a touch is pressing. Start builds the four rects once, in static fields
 * read by the static getInput; before that they have zero size and nothing is hit. While
 * buttonsEnabled is set, OnGUI calls getInput to pick textures so that at most one button shows
 * pressed, then draws all four.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
	public const int NO_INPUT = 0;
	/// <summary>
	/// GameInput adds a stick code to these values; for example ArcadeStick.DOWN 6 plus
	/// BUTTON_3_PRESSED 110 gives 116.
	/// </summary>
	public const int BUTTON_1_PRESSED = 101;
	public const int BUTTON_2_PRESSED = 105;
	public const int BUTTON_3_PRESSED = 110;
	public const int BUTTON_4_PRESSED = 115;
	
	public Texture2D Button1Normal;
	public Texture2D Button1Pressed;
	private Texture2D Button1Texture;
	
	public Texture2D Button2Normal;
	public Texture2D Button2Pressed;
	private Texture2D Button2Texture;
	
	public Texture2D Button3Normal;
	public Texture2D Button3Pressed;
	private Texture2D Button3Texture;
			  
	public Texture2D Button4Normal;
	public Texture2D Button4Pressed;
	private Texture2D Button4Texture;
	
	private static Rect hpRect;
	private static Rect hkRect;
	
	private static Rect lpRect;
	private static Rect lkRect;
	
	private static bool buttonsEnabled;
	
	/// <summary>
	/// Evaluated once when the type initialises; it picks the touch path or the mouse path in
	/// getInput.
	/// </summary>
	private static readonly bool mobile = (SystemInfo.deviceType == DeviceType.Handheld);
	
	private void Start () {
		buttonsEnabled = true;
		
		test(Button1Normal, "Button1Normal");
		test(Button1Pressed, "Button1Pressed");
		test(Button2Normal, "Button2Normal");
		test(Button2Pressed, "Button2Pressed");
		test(Button3Normal, "Button3Normal");
		test(Button3Pressed, "Button3Pressed");
		test(Button4Normal, "Button4Normal");
		test(Button4Pressed, "Button4Pressed");
		
		// Taken from Screen.width, so the block size follows the width only. On a 1920-wide screen
		// height is 872.7, halfHeight is 436.4 and each button is 218.2 wide.
		var height = Screen.width / 2.2f;
		
		var buttonPadding = GUIUtil.getWPercent(1.2f);
		var halfHeight = height / 2f;
		
		// With padding p, the right column ends at x + width + p + width = Screen.width and the
		// lower row ends at Screen.height. The block therefore sits flush with the bottom-right
		// corner for any p.
		var x = Screen.width - (halfHeight + buttonPadding);
		var y = Screen.height - (halfHeight + buttonPadding);
		
		var width = height / 4f;
		
		var leftX2 = x + width + buttonPadding;
		var topY2 = y + width + buttonPadding;
		
		
		hpRect = new Rect(x, y, width, width);
		hkRect = new Rect(leftX2, y, width, width);
		lpRect = new Rect(x, topY2, width, width);
		lkRect = new Rect(leftX2, topY2, width, width);
		
		Button1Texture = Button1Normal;
		Button2Texture = Button2Normal;
		Button3Texture = Button3Normal;
		Button4Texture = Button4Normal;
	}
	
	
	private void test(Texture2D p_texture, string name) {
		if(p_texture == null) {
			Debug.LogError("Texture " + name + " not found");
		}
	}
	
	
	private void OnGUI() {
		if(buttonsEnabled) {
			setTexture();
			
			GUI.DrawTexture(hpRect, Button1Texture, ScaleMode.StretchToFill, true, 255);
			GUI.DrawTexture(hkRect, Button2Texture, ScaleMode.StretchToFill, true, 255);
			GUI.DrawTexture(lpRect, Button3Texture, ScaleMode.StretchToFill, true, 255);
			GUI.DrawTexture(lkRect, Button4Texture, ScaleMode.StretchToFill, true, 255);
		}
	}
	
	
	/// <summary>
	/// The rects are tried in the order 1, 2, 3, 4, and the first hit returns at once.
	/// </summary>
	public static int getInput() {
		if (!mobile) {
			if(!Input.GetMouseButton(0)) { return NO_INPUT; }
			var point = GUIUtil.invertCoords(Input.mousePosition);
			
			if(isTouched(point, hpRect)) {
				return BUTTON_1_PRESSED;
			}
			if(isTouched(point, hkRect)) {
				return BUTTON_2_PRESSED;
			}
			if(isTouched(point, lpRect)) {
				return BUTTON_3_PRESSED;
			}
			if(isTouched(point, lkRect)) {
				return BUTTON_4_PRESSED;
			}
		} else {
			if(Input.touchCount <= 0){
				return NO_INPUT;	
			}
			
			for(int i = 0; i < Input.touchCount; i++){
				// Only Ended touches are skipped. Each touch is tried against all four rects
				// before the next one, so the earliest touch on any button decides, and a second
				// button held at the same time is not reported.
				if(Input.GetTouch(i).phase == TouchPhase.Ended){ continue; }
				
				var point = GUIUtil.invertCoords(Input.GetTouch(i).position);
		
				if(isTouched(point, hpRect)) {
					return BUTTON_1_PRESSED;
				}
				if(isTouched(point, hkRect)) {
					return BUTTON_2_PRESSED;
				}
				if(isTouched(point, lpRect)) {
					return BUTTON_3_PRESSED;
				}
				if(isTouched(point, lkRect)) {
					return BUTTON_4_PRESSED;
				}
			}
		}
		return NO_INPUT;
	}
	
	
	/// <summary>
	/// Strict bounds: a point on a button's outline is not a hit.
	/// </summary>
	public static bool isTouched(Vector2 point, Rect button) {
		var isWX = point.x > button.xMin && point.x < button.xMax;
		var isHY = point.y > button.yMin && point.y < button.yMax;

		if(isWX && isHY){
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Every case sets all four textures, so one pressed image or none is shown at a time.
	/// </summary>
	private void setTexture() {
		switch(getInput()) {
			
			case BUTTON_1_PRESSED: 
			
				Button1Texture = Button1Pressed;
				Button2Texture = Button2Normal;
				Button3Texture = Button3Normal;
				Button4Texture = Button4Normal;
				break;
				
			case BUTTON_2_PRESSED: 
			
				Button1Texture = Button1Normal;
				Button2Texture = Button2Pressed;
				Button3Texture = Button3Normal;
				Button4Texture = Button4Normal;
				break;
				
			case BUTTON_3_PRESSED: 
			
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				Button3Texture = Button3Pressed;
				Button4Texture = Button4Normal;
				break;
				
			case BUTTON_4_PRESSED: 
			
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				Button3Texture = Button3Normal;
				Button4Texture = Button4Pressed;
				break;
			
			case NO_INPUT:
			
				Button1Texture = Button1Normal;
				Button2Texture = Button2Normal;
				Button3Texture = Button3Normal;
				Button4Texture = Button4Normal;
				break;
		}
	}
}
