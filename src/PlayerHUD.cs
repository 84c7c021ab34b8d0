/*
 * Draws the in-game HUD and pause menu with immediate-mode GUI, choosing the screen by the integer
 * state. GAME shows a menu button and the collectable count; MENU offers sign-in or sign-out,
 * help, exit and resume; HELP, LOGIN_ERROR and LOGIN_SUCCESS each show one text with a back button
 * to MENU. pause and resume stop and restore Time.timeScale, disable or enable the AudioSource and
 * lock or unlock the MPlayer on the same object. Sign-in goes through
 * Social.localUser.Authenticate, whose callback picks the result screen, with a 15 second unscaled
 * timeout as a fallback; nothing is drawn once the player cannot pause.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;

public class PlayerHUD : MonoBehaviour
{

		//textures
		Texture2D playLoginTexture, playConnectTexture, playLogoutTexture;
		Texture2D menuIconTexture;
		GUISkin menuSkin;
		
		Texture2D menuTexture;
		Texture2D orbTexture;
		AudioClip clickAudio;
		//rectangles
		Rect menuIconRect;
		
		//labels texts
		string helpText, exitText,resumeText, backText;
		string instructions;
		
		//rectangles
		Rect menuWindowRect, windowRect;
		Rect option1Rect, exitRect, helpRect, resumeRect;
		Rect option5Rect, backRect;
		Rect orbRect;
		Rect orbsTextRect;

		/// <summary>
		/// Set in Start to 2.4% of screen width, rounded: 1280 pixels wide gives 30.72, so 31.
		/// </summary>
		int fontSize;//for all the menu
		
		const int GAME = 0;
		const int MENU = 1;
		const int HELP = 2;
		const int LOGIN_SUCCESS = 3;
		const int LOGIN_ERROR = 4;
		
		/// <summary>
		/// An unset int starts at 0, so the HUD begins in GAME.
		/// </summary>
		int state;
		/// <summary>
		/// Time scale in effect at Start; resume and exit restore it after pause sets it to 0.
		/// </summary>
		float normalTime;

		MPlayer playerScript;
		
		int colectables;

		/// <summary>
		/// True between a sign-in request and its callback or timeout; while true, the button shows
		/// the connecting texture.
		/// </summary>
		bool connecting;
		float connectTimer;
		
		string errorlogin;
		string successlogin;
		// Use this for initialization
		void Start ()
		{
				//get texture or skin from Resource dir
				menuSkin = Resource.loadSkin ("Holographic/Menu");
				menuTexture = Resource.loadTexture ("GUI/menuWin");
				menuIconTexture = Resource.loadTexture ("GUI/menuIcon");
				clickAudio = Resource.loadAudio ("GUI/computer_click");
				orbTexture = Resource.loadTexture ("GUI/orb");
				
				playLoginTexture = Resource.loadTexture("GUI/playLogin");
				playConnectTexture = Resource.loadTexture("GUI/playConnect");
				playLogoutTexture = Resource.loadTexture("GUI/playLogout");

				// MPlayer must share this object; OnGUI calls canPause on every GUI event.
				playerScript = GetComponent<MPlayer> ();
				normalTime = Time.timeScale;
				initMenu ();
				
				//add the player sound to character(refactor)
				gameObject.AddComponent<AudioSource> ();
				audio.playOnAwake = false;
				audio.loop = false;
				audio.clip = clickAudio;
				
				//load locale for texts
				loadLocale ();

				colectables = 0;
				
				fontSize = Mathf.RoundToInt (Screen.width * 0.024F);
				
				connecting = false;
		}
		
		/// <summary>
		/// Computes every Rect once from the screen size at Start, so the layout does not follow
		/// later resolution changes.
		/// </summary>
		void initMenu ()
		{
				//NATIVE: Screen.height
				float space = 0;
				float availableHeight = Screen.height - space;

				
				float playHeight = GUIUtil.getHPercent (5);
				float optionHeight = GUIUtil.getPercent (availableHeight, 8);

				// The icon is a square one sixteenth of screen width, e.g. 80 pixels on a
				// 1280-wide screen, at the top right with a small right margin.
				float menuIconSize = Screen.width/16F;
				float tmpX = Screen.width - menuIconSize - GUIUtil.getWPercent (1.8f);

				
				menuIconRect = new Rect (tmpX, space, menuIconSize, menuIconSize);
				
				//menuRectangle
				float windowWidth = GUIUtil.getWPercent (40);
				float space_forMenu = GUIUtil.getHPercent (2);
				
				float tmpY = playHeight + optionHeight + space_forMenu;
				
				float rectHeight = Screen.height - tmpY - GUIUtil.getWPercent (0.2f);
				float rectWidth = Screen.width - windowWidth;
				
				// The window is Screen.width - windowWidth wide, so starting at windowWidth / 2
				// leaves equal margins on both sides.
				float rectX = windowWidth / 2f;
				
				menuWindowRect = new Rect (rectX, tmpY, rectWidth, rectHeight);
				
				//texts for menu
				float space_forBtn = GUIUtil.getWPercent (8);
				float space_viewAndBtn = rectWidth * 0.008F;
				float start_height = playHeight + optionHeight + GUIUtil.getPercent (availableHeight, 10);
				// Buttons are a fifth of the window height (divided by 5.4) and stack downward,
				// each step adding btn_height plus a small gap.
				float btn_height = rectHeight / 5.4F;
				float btn_width = rectWidth - space_forBtn;
				float tmpBtnX = rectX + space_forBtn / 2f;

				//options:logout
				float opBtnWidth = GUIUtil.getHPercent(40);
				float opBtnHeight = GUIUtil.getHPercent(10);
				float opBtnX = tmpBtnX + GUIUtil.getHPercent(35);
				float opBtnY = start_height + GUIUtil.getHPercent(3);
				
				
				option1Rect = new Rect(opBtnX, opBtnY, opBtnWidth, opBtnHeight);
				// The sign-in button is placed at its own offset, and the stack then moves one
				// button down, so help starts one slot below start_height.
				start_height += btn_height + space_viewAndBtn;
				
				helpRect = new Rect (tmpBtnX, start_height, btn_width, btn_height);
				start_height += btn_height + space_viewAndBtn;
				
				exitRect = new Rect (tmpBtnX, start_height, btn_width, btn_height);
				start_height += btn_height + space_viewAndBtn;
				
				resumeRect = new Rect (tmpBtnX, start_height, btn_width, btn_height);
				
				float gap_forMenu = GUIUtil.getWPercent (5);
				float gap_forMenuY = GUIUtil.getWPercent (5);//because of the instructions
				float menuWidth = Screen.width - gap_forMenu;
				float menuHeight = Screen.height - gap_forMenuY;
				
				float menuX = gap_forMenu / 2f;
				float menuY = gap_forMenuY / 2f;
				
				// Equal half-gaps on each side center windowRect on screen.
				windowRect = new Rect (menuX, menuY, menuWidth, menuHeight);
				
				float backY = menuY + menuHeight - btn_height - GUIUtil.getHPercent (5);

				// The back button's left edge is at the horizontal middle of the screen.
				backRect = new Rect (Screen.width / 2f, backY, btn_width / 1.6F, btn_height);

				
				float space_forOrb = GUIUtil.getWPercent (2);
				float space_and_orb_height = GUIUtil.getHPercent (2);
				
				float orb_width_height = GUIUtil.getWPercent (4);
				orbRect = new Rect (space_forOrb, space_and_orb_height, orb_width_height, orb_width_height);

				float orbX = 0;
				float orbY = 0;
				float orbW = GUIUtil.getWPercent (25);
				float orbH = GUIUtil.getHPercent (13);
				orbsTextRect = new Rect (orbX, orbY, orbW, orbH);
		}
		
		//--------------GUI---------------

		void OnGUI ()
		{
				// Font sizes are reapplied to the skin on every GUI event.
				GUI.skin = menuSkin;
				GUI.skin.box.fontSize = fontSize;
				GUI.skin.button.fontSize = fontSize;
				GUI.skin.label.fontSize = fontSize;
				if( playerScript.canPause()) 
				{
					
					// The state checks are separate ifs, so when pause sets MENU here, the MENU
					// block below draws in the same pass.
					if (state == GAME)
					{
						Banner.hideBanner();
						// An empty-label button takes the click and the icon texture is drawn over
						// it; the sign-in button uses the same method.
						if (GUI.Button (menuIconRect, string.Empty))
							pause ();
		
						GUI.DrawTexture (menuIconRect, menuIconTexture);
						
						// Concatenating with string.Empty turns the count into its text.
						GUI.Box (orbsTextRect, string.Empty + colectables);
						GUI.DrawTexture (orbRect, orbTexture);
					}

					if (state == MENU)
					{
						// Time.timeScale is 0 while paused, so this timer counts unscaled time, once
						// a frame at its repaint.
						if (connecting && Event.current.type == EventType.Repaint) {
							connectTimer += Time.unscaledDeltaTime;
						}

						// On timeout the screen is chosen from whether the local user is
						// authenticated by then.
						if( connectTimer > 15)
						{
							connecting = false;
							connectTimer = 0;
							if(!Social.localUser.authenticated)
								state = LOGIN_ERROR;
							else
								state = LOGIN_SUCCESS;
						}
						
						Banner.showBanner();

						GUI.DrawTexture(menuWindowRect, menuTexture);


						// Which button shows is decided on every pass from the current
						// authentication, not from state.
						if (!Social.localUser.authenticated)
						{
							if( GUI.Button(option1Rect, string.Empty))
							{
								clickConnect();
							}
							if(!connecting)
								GUI.DrawTexture( option1Rect, playLoginTexture, ScaleMode.StretchToFill);
							else
								GUI.DrawTexture( option1Rect, playConnectTexture, ScaleMode.StretchToFill);
							
						}
						else	
						{	
							if( GUI.Button(option1Rect, string.Empty))
								clickLogout();
							
							GUI.DrawTexture( option1Rect, playLogoutTexture, ScaleMode.StretchToFill);
							
						}
						
						if (GUI.Button (helpRect, helpText))
							state = HELP;
						
						// Exit restores the time scale that pause stopped before loading the menu.
						if (GUI.Button (exitRect, exitText))
						{
							Time.timeScale = normalTime;
							// The scene is loaded by the name in GameScenes.MENU.
							Application.LoadLevel (GameScenes.MENU);
						}
						
						if (GUI.Button (resumeRect, resumeText))
							resume ();
					
					}
					
					
					if (state == HELP)
					{
						Banner.showBanner();

						GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
						GUI.Label(windowRect, instructions);

						if (GUI.Button (backRect, backText))
						{
							clickSound ();
							state = MENU;
						}
					}
					
					if (state == LOGIN_ERROR)
					{
							Banner.showBanner();
							
							GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
							GUI.Label(windowRect, errorlogin);
							
							if (GUI.Button (backRect, backText))
							{
									clickSound ();
									state = MENU;
							}
					}

					if (state == LOGIN_SUCCESS)
					{
							Banner.showBanner();

							GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
							GUI.Label(windowRect, successlogin);
							
							if (GUI.Button (backRect, backText))
							{
									clickSound ();
									state = MENU;
							}

					}
				}
		}


		/// <summary>
		/// With timeScale at 0 FixedUpdate stops running, so the player freezes until resume.
		/// </summary>
		void pause ()
		{
				state = MENU;
				Time.timeScale = 0;
				// Disabling the AudioSource keeps the click sound from playing while paused.
				audio.enabled = false;
				playerScript.lockPlayer (true);
		}
		void resume ()
		{
				audio.enabled = true;
				state = GAME;
				Time.timeScale = normalTime;
				playerScript.lockPlayer (false);
		}
		
		/// <summary>
		/// A click does nothing while the clip is still playing, so fast clicks do not restart it.
		/// </summary>
		void clickSound ()
		{
			
				if (!audio.isPlaying) {
						audio.Play ();
				}
		}
		
		public void addCollectable (int value)
		{
				// Each call adds exactly one; value is not used.
				colectables++;
		}
		
		public int getCollectables ()
		{
				return colectables;
		}

		void clickConnect()
		{
			clickSound();
			// connecting is set and the timer reset before the request, so the connecting texture
			// and timeout start at once.
			connecting = true;
			connectTimer = 0;
			
			// The callback sets the result screen, ending connecting before the 15 second timeout.
			Social.localUser.Authenticate ((bool success) => {
				if (success)
				{
					connecting = false;
					state = LOGIN_SUCCESS;
				}
				else
				{
					connecting = false;
					state = LOGIN_ERROR;
				}
			});
		}
		
		
		void clickLogout()
		{
			clickSound();
				// state stays MENU; the next pass chooses the button from
				// Social.localUser.authenticated.
				PlayGamesPlatform.Instance.SignOut();
		}

		
		
		void loadLocale()
		{
		
			string NL = Environment.NewLine;
				//MENU STUFF
				helpText = GameLocale.getText ("help");
				exitText = GameLocale.getText ("backMenu");
				resumeText = GameLocale.getText ("resume");
				backText = GameLocale.getText ("back");
				
				instructions = GameLocale.getInstructions ();
				// The error text is two localized lines joined by the platform's newline.
				errorlogin = GameLocale.getText ("errorlogin") + NL + GameLocale.getText("tryAgain");
				successlogin = GameLocale.getText ("successlogin");
				
		}

}
