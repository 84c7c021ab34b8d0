/*
 * Shows on screen what MobileControls reads. Each GUI event calls getMove on the MobileControls
 * component of the same object and labels the result with its name and raw value; codes with no
 * case, such as OUT_OF_RANGE, show NONE.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	private MobileControls mg;
	// Use this for initialization
	void Start () {
		mg = GetComponent<MobileControls>();
	}
	
	void OnGUI () {
		GUI.skin.label.fontSize = 18;
		var input = mg.getMove();
		
		var inputText = "NONE";
		switch (input) {
			case MobileControls.NO_INPUT :
				inputText = "NONE";
				break;
			case MobileControls.UP :
				inputText = "UP";
				break;
			case MobileControls.DOWN :
				inputText = "DOWN";
				break;
			case MobileControls.BUTTON_1_PRESSED :
				inputText = "SHOOT";
				break;
			case MobileControls.BUTTON_2_PRESSED :
				inputText = "DEFEND";
				break;
			case MobileControls.LEFT :
				inputText = "LEFT";
				break;
			case MobileControls.RIGHT :
				inputText = "RIGHT";
				break;
		}
		
		GUI.Label(new Rect(0,0,500,300), "INPUT = " + inputText + " STATE=" + input);
	}
}
