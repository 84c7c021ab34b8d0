using UnityEngine;

/// <summary>
/// The loading window before a level: shows the attempt number, then loads the level, which
/// follows its loading scene (see GameScenes).
/// </summary>
public class LoadingWindow : MonoBehaviour {

	Rect	windowRect;
	Texture2D	windowTexture;
	string	attemptsText;
	
	float	loadtimer;

	// Use this for initialization
	void Start () {
		
		windowRect = new Rect(0, 0, Screen.width, Screen.height);
		windowTexture = Resource.loadTexture(Resource.MENU_WINDOW_PATH);
		attemptsText = GameLocale.getText("attepts") + ": " + GameOver.getAttempts();
	}
	
	void OnGUI () {
		GUI.DrawTexture(windowRect, windowTexture, ScaleMode.StretchToFill);
		GUI.Label(windowRect, attemptsText);
	}
	
	// Change to the level once the window has shown for a second
	void FixedUpdate () {
		loadtimer += Time.deltaTime;
		
		if (loadtimer > 1f) {
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
}
