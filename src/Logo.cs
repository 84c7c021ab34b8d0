using UnityEngine;

public class Logo : MonoBehaviour {

    public Texture2D logo;
	Rect	logoRect;
	
	float	loadtimer;

	// Use this for initialization
	void Start () {
		
		logoRect = new Rect(0, 0, Screen.width, Screen.height);
		Banner.hideBanner();
		
	}
	
	// Display one texture that shows the whole interface
	void OnGUI () {
        GUI.DrawTexture(logoRect, logo, ScaleMode.StretchToFill);
	}
	
	// Check for the loadtimer to be higher than a certain value and change scenes in this case
	void FixedUpdate () {
		loadtimer += Time.deltaTime;
		
		if (loadtimer > .44f) {
            // The menu loads once the logo has shown for about 0.44 seconds.
            Application.LoadLevel(GameScenes.MENU);
		}
	}
}
