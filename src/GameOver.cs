/*
 * Lays out the game over menu from screen percentages at start. dieEffect shows the chosen death
 * effect, disables mobile controls and stops the music. After that, OnGUI draws the menu, whose
 * buttons reload the scene or load the menu, while a static attempt counter persists across scene
 * loads.
 */
using UnityEngine;

/*
 * This code is used to manage the game over window and the selected dies particle.
 */

public class GameOver : MonoBehaviour 
{
	// Die effects
	public const int NONE = 0;
	public const int ELECTRICITY = 1;
	public const int FIRE = 2;
	public const int BLOOD = 3;

	public GameObject Electric_Die_Effect;
	public GameObject Fire_Die_Effect;
	public Texture2D bloodyTexture;
	public MusicHandler music; // Music used in the level

	// GUI
	private GUISkin menuSkin;
	private Texture2D menuTexture;

	private Rect menuRect;
	private Rect replayRect;
	private Rect quitRect;
	private Rect gameOverRect;

	private string replayText;
	private string gameOverText;
	private string quitText;


	/// <summary>
	/// The counter is static so it survives reloading the scene; replay adds one and quit resets it
	/// to one.
	/// </summary>
	private static int attempts = 1; // used in level loading window
	private bool dead;
	
	void Start()
	{
		// initialize values
		
		menuSkin = Resource.loadSkin("Holographic/Menu");
        menuTexture = Resource.loadTexture("GUI/menuWin");

		if(Electric_Die_Effect != null)
		{
			Electric_Die_Effect.SetActive(false);
		}
		
		if(Fire_Die_Effect != null)
		{
			Fire_Die_Effect.SetActive(false);
		}
		

        // Half of each margin goes on each side, so the menu is centered: a 100-pixel width margin
        // on a 1000-pixel screen gives a menu spanning x 50 to 950.
        float wMargin = GUIUtil.getWPercent(10);
        float hMargin = GUIUtil.getHPercent(30);

        // Menu position
        float menuW = Screen.width - wMargin;
        float menuH = Screen.height - hMargin;

        float menuX = wMargin / 2;
        float menuY = hMargin / 2;

        menuRect = new Rect(menuX, menuY, menuW, menuH);

        

        // Buttons positions

        float wMargin1 = GUIUtil.getWPercent(3);
        float hMargin1 = GUIUtil.getHPercent(8);

        float w1 = GUIUtil.getWPercent(35);
        float h1 = GUIUtil.getHPercent(16);

        // Replay sits at the menu's left inset and quit at its right inset, both with their bottom
        // edge hMargin1 above the menu's bottom.
        float x1 = menuX + wMargin1;
        float y1 = menuY + menuH - (h1 + hMargin1);

        float x2 = menuX + menuW - (w1 + wMargin1);

        replayRect = new Rect(x1, y1, w1, h1);
        quitRect = new Rect(x2, y1, w1, h1);


        // Game over text position

        gameOverRect = new Rect(menuX, menuY, menuW, menuH);

		dead = false;

		replayText = GameLocale.getText("replay");
		gameOverText = GameLocale.getText("gameOver");
		quitText = GameLocale.getText("quit");
		
	}
	
	public static int getAttempts()
	{
		return attempts;
	}

	public static void restartAttempts()
	{
		attempts = 1;
	}

	public void dieEffect(int effect)
	{
		switch(effect)
		{
		// NONE and any unmatched value skip the effect but still run the shared shutdown steps
		// below.
		case NONE:
			break; 
			
		case GameOver.ELECTRICITY:
			if(Electric_Die_Effect != null)
			{
				Electric_Die_Effect.SetActive (true);
			}
			break;
			
		case GameOver.FIRE:
			if(Fire_Die_Effect != null)
			{
                Fire_Die_Effect.SetActive(true);
				
			}
			break;

		case GameOver.BLOOD:
			// The BLOOD case expects a warr_body child under this object and swaps the texture of
			// its first material.
			GameObject body = transform.Find("warr_body").gameObject;
			body.renderer.materials[0].mainTexture = bloodyTexture;
			break;
		}

		Banner.showBanner(); // display ad banner

		dead = true;

		GetComponent<MobileControls>().enabled = false;
		music.stopMusic();
	}
	
	void OnGUI()
	{
		if(dead)
		{
            GUI.skin = menuSkin;
            // Font size scales with screen width: a 1280-pixel-wide screen gives round(30.72) =
            // 31.
            int fontSize = Mathf.RoundToInt(Screen.width * 0.024f);
            GUI.skin.box.fontSize = fontSize;
            GUI.skin.button.fontSize = fontSize;
            GUI.skin.label.fontSize = fontSize;

            GUI.skin = menuSkin;
            GUI.DrawTexture(menuRect, menuTexture);
            GUI.Label(gameOverRect, gameOverText);

            if (GUI.Button(replayRect, replayText))
            {
                attempts++;
                // Reloading the scene rebuilds this component, so Start sets dead back to false.
                Application.LoadLevel(Application.loadedLevel);
            }

            if(GUI.Button(quitRect, quitText))
            {
                attempts = 1;
                // Quitting loads the menu, not the current scene.
                Application.LoadLevel(GameScenes.MENU);
            }
		}
	}
}
