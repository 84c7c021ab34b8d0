using UnityEngine;

public class DisplayLogo : MonoBehaviour {
	
	public Texture2D Part1;
	public Texture2D Part2;
	
	Rect part1Rect;
	Rect part2Rect;
	
	float	loadtimer;
	float	middleScreen;


	// Use this for initialization
	void Start () {

		Banner.hideBanner();
		
		middleScreen = Screen.width / 2f;
		part1Rect = new Rect(0, 0, middleScreen, Screen.height);
		part2Rect = new Rect(middleScreen, 0, middleScreen, Screen.height);
		// Both halves start fully off screen, one beyond each edge, so each can slide inward to
		// meet at the middle.
		part1Rect.x = -middleScreen;
		part2Rect.x = Screen.width;
	}
	
	// Display the two halves of the interface
	void OnGUI () {
        GUI.DrawTexture(part1Rect, Part1);
        GUI.DrawTexture(part2Rect, Part2);
	}
	
	// Perform the movement to the middle for each rectangle
	void FixedUpdate () {
		
		if (part1Rect.x <  0 || part2Rect.x > middleScreen) {
			
			if (part1Rect.x < 0) {
				// Screen.width / 3 is integer division, so each half moves a third of the screen
				// per second, e.g. 360 px at width 1080.
				part1Rect.x += Screen.width / 3 * Time.deltaTime;
			}
			if (part2Rect.x > middleScreen) {
				part2Rect.x -= Screen.width / 3 * Time.deltaTime;
			}
			
		} else {
			
			// Make sure they never get scrambled up
			part1Rect.x = 0f;
			part2Rect.x = middleScreen;
			
			// Jump into the main menu
			loadtimer += Time.deltaTime;
			
			if (loadtimer > .3f) {
				Application.LoadLevel(GameScenes.MENU);
			}
			
		}

		
	}
}
