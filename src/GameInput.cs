/*
 * Merges the on-screen stick and buttons with the keyboard into one move code. getInput reads both
 * static getInput methods and lets held arrow or WASD keys and keypad 7, 1, 3 and 9 replace their
 * results. It then adds the stick and button codes and looks the sum up in a table built on first
 * use.
 */
using UnityEngine;
using System.Collections;

public class GameInput {
	
	public const int OUT_OF_RANGE = -1;
	
	public const int NO_MOVE = 0;
	public const int UP = 1;
	public const int DOWN = 2;
	public const int LEFT = 3;
	public const int RIGHT = 4;
	public const int UP_LEFT = 5;
	public const int UP_RIGHT = 6;
	public const int DOWN_LEFT = 7;
	public const int DOWN_RIGHT = 8;
	public const int BUTTON_1_PRESSED = 80;
	public const int BUTTON_2_PRESSED = 20;
	public const int BUTTON_3_PRESSED = 30;
	public const int BUTTON_4_PRESSED = 40;
	public const int LEFT_BUTTON_4  = 14; 
	public const int RIGHT_BUTTON_4  = 15; 
	public const int UP_BUTTON_4 = 16; 
	public const int DOWN_BUTTON_1 = -60; 
	public const int DOWN_BUTTON_2 = -61;
	public const int DOWN_BUTTON_3 = -62; 
	public const int DOWN_BUTTON_4 = -63; 
	public const int LEFT_BUTTON_1  = 21; 
	public const int RIGHT_BUTTON_1  = 22; 
	
	/// <summary>
	/// Written on every getInput call, so they hold the key state from the last call.
	/// </summary>
	public static bool isDOWN; 
	public static bool isLEFT;
	public static bool isUP = false;
	public static bool isRIGHT;
	
	public static Hashtable inputs;
	
	/// <summary>
	/// The eighteen keys are -1 to 8, 101, 105, 110, 115, 107, 111, 116 and 121. They are all
	/// distinct, as Hashtable.Add requires, since it throws on a duplicate key.
	/// </summary>
	private static Hashtable getInputValues() {
		if(inputs == null) {
			inputs = new Hashtable();
			inputs.Add(NO_MOVE, NO_MOVE);
			inputs.Add(OUT_OF_RANGE, OUT_OF_RANGE);
			
			inputs.Add(ArcadeStick.LEFT, LEFT);
			inputs.Add(ArcadeStick.RIGHT, RIGHT);
			inputs.Add(ArcadeStick.UP, UP);
			inputs.Add(ArcadeStick.DOWN, DOWN);
			inputs.Add(ArcadeStick.UP_LEFT, UP_LEFT);
			inputs.Add(ArcadeStick.UP_RIGHT, UP_RIGHT);
			inputs.Add(ArcadeStick.DOWN_LEFT, DOWN_LEFT);
			inputs.Add(ArcadeStick.DOWN_RIGHT, DOWN_RIGHT);
			
			// A button alone, then down on the stick plus a button.
			inputs.Add(Buttons.BUTTON_1_PRESSED, BUTTON_1_PRESSED);
			inputs.Add(Buttons.BUTTON_2_PRESSED, BUTTON_2_PRESSED);
			inputs.Add(Buttons.BUTTON_3_PRESSED, BUTTON_3_PRESSED);
			inputs.Add(Buttons.BUTTON_4_PRESSED, BUTTON_4_PRESSED);
			inputs.Add(ArcadeStick.DOWN + Buttons.BUTTON_1_PRESSED, DOWN_BUTTON_1);
			inputs.Add(ArcadeStick.DOWN + Buttons.BUTTON_2_PRESSED, DOWN_BUTTON_2);
			inputs.Add(ArcadeStick.DOWN + Buttons.BUTTON_3_PRESSED, DOWN_BUTTON_3);
			inputs.Add(ArcadeStick.DOWN + Buttons.BUTTON_4_PRESSED, DOWN_BUTTON_4);
		}
		return inputs;
	}
	
	/// <summary>
	/// Example: with the stick idle (0) and keypad 3 held, the sum is 0 + 110 = 110, which maps to
	/// BUTTON_3_PRESSED 30. Stick DOWN 6 with the same key gives 116, which maps to DOWN_BUTTON_3
	/// -62.
	/// </summary>
	public static int getInput() {
		var joy = ArcadeStick.getInput();
		
		var buttons = Buttons.getInput();
		
		isUP = Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W);
		isDOWN = Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S);
		isLEFT = Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
		isRIGHT = Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);
	
		// Later checks overwrite earlier ones: up and down together give DOWN. With up, down and
		// left all held, the final pair check yields DOWN_LEFT.
		if(isUP) {
			joy = ArcadeStick.UP;
		}
		if(isDOWN) {
			joy = ArcadeStick.DOWN;
		}
		if(isLEFT) {
			joy = ArcadeStick.LEFT;
		}
		if(isRIGHT) {
			joy = ArcadeStick.RIGHT;
		}
		
		if(isUP && isLEFT) {
			joy = ArcadeStick.UP_LEFT;
		}
		if(isUP && isRIGHT) {
			joy = ArcadeStick.UP_RIGHT;
		}
		if(isDOWN && isLEFT) {
			joy = ArcadeStick.DOWN_LEFT;
		}
		if(isDOWN && isRIGHT) {
			joy = ArcadeStick.DOWN_RIGHT;
		}
		
		// A held keypad key replaces the on-screen button; if several are held, the last matching
		// check, keypad 9, wins.
		if(Input.GetKey(KeyCode.Keypad7)) {
			buttons = Buttons.BUTTON_1_PRESSED;
		}
		if(Input.GetKey(KeyCode.Keypad1)) {
			buttons = Buttons.BUTTON_2_PRESSED;
		}
		if(Input.GetKey(KeyCode.Keypad3)) {
			buttons = Buttons.BUTTON_3_PRESSED;
		}
		if(Input.GetKey(KeyCode.Keypad9)) {
			buttons = Buttons.BUTTON_4_PRESSED;
		}
		
		// Only plain directions, the centre cell, plain buttons and down plus a button have
		// entries; any other sum, such as up plus a button, is no move.
		return (int)(getInputValues()[joy + buttons] ?? NO_MOVE);
	}
}
