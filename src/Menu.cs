/*
 * Main menu scene built on Unity's immediate-mode GUI. Start loads skins, textures, sounds and
 * localized text, computes every layout rectangle from the screen size, activates Google Play
 * Games and reads the level data. OnGUI then draws the screen selected by the integer state field,
 * and button clicks change that state, open the platform's achievement or leaderboard views, or
 * load a level scene. Sign-in starts in clickConnect; its callback or a 15-second timeout in OnGUI
 * moves the menu to a login result screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class Menu : MonoBehaviour
{

    /// <summary>
    /// Screen identifiers stored in state; OnGUI draws the block whose value matches.
    /// </summary>
    private const int MENU = 0;
    private const int HELP = 1;
    private const int NO_LOGIN = 2;
    private const int LOGIN_ERROR = 3;
    private const int LOGIN_SUCCESS = 4;
    private const int NEW_GAME = 5;

    /// <summary>
    /// Set in the Inspector and stretched over the whole screen behind every state.
    /// </summary>
    public Texture2D BackGroundTexture;
    public GameObject music;
    public Texture2D titleTexture;


    private GUISkin menuSkin;
    private GUISkin levelsSkin;

    private Texture2D menuTexture;
    private string newGameText, achievmentsText, scoresText, helpText, exitText, backText;

    private Texture2D playLoginTexture;
    private Texture2D playConnectTexture;
    private Texture2D playLogoutTexture;

    private AudioClip clickAudio;

    /// <summary>
    /// Screen-pixel rectangles, each computed once by initMainMenu from the screen size at Start.
    /// </summary>
    private Rect titleRect, bkGroundRect, menuWindowRect, windowRect;
    private Rect newGameRect, achievmentsRect, scoresRect, creditsRect, exitRect;
    private Rect backRect, playLoginRect;
    private Rect levelRect, levelNextRect, levelPrevRect;
    private Rect levelsBackRect;
    private Rect starsRect;

    

    private LevelData levels;
    private Texture2D arrowNextTexture;
    private Texture2D arrowBackTexture;
    private Texture2D buttonTexture;
    /// <summary>
    /// Index shown by the level picker; the arrow buttons keep it between 0 and the last level.
    /// </summary>
    private int currentLevel;

    private Texture2D blockedTexture;
    private Texture2D stars0Texture;
    private Texture2D stars1Texture;
    private Texture2D stars2Texture;
    private Texture2D stars3Texture;


    /// <summary>
    /// Current screen, one of the constants above; button clicks, the sign-in callback and the
    /// timeout change it.
    /// </summary>
    private int state;
    /// <summary>
    /// realScreen is the height that the title and buttons scale against: Screen.height minus
    /// realStartScreen, which Start sets to 0.
    /// </summary>
    private float realScreen, realStartScreen;

    private string instructions;
    private string nologin;
    private string errorlogin;
    private string successlogin;

    /// <summary>
    /// True from a sign-in request until its callback or the timeout runs; it selects the
    /// connecting image.
    /// </summary>
    private bool connecting = false;
    private float connectTimer = 0;

    /// <summary>
    /// Loads every asset the menu draws, builds the layout and localized text, activates Play Games
    /// and starts the music; OnGUI depends on all of it.
    /// </summary>
    void Start()
    {

        Banner.hideBanner();
        GameOver.restartAttempts();
        // These paths match the Resource constants; a missing asset is logged there and stays
        // null.
        menuSkin = Resource.loadSkin("Holographic/Menu");
        levelsSkin = Resource.loadSkin("Holographic/Menu2");

        menuTexture = Resource.loadTexture("GUI/menuWin");

        clickAudio = Resource.loadAudio("GUI/computer_click");

        arrowNextTexture = Resource.loadTexture("GUI/arrow_next");
        arrowBackTexture = Resource.loadTexture("GUI/arrow_back");
        blockedTexture = Resource.loadTexture("MENU/locked");
        stars0Texture = Resource.loadTexture("GUI/stars0");
        stars1Texture = Resource.loadTexture("GUI/stars1");
        stars2Texture = Resource.loadTexture("GUI/stars2");
        stars3Texture = Resource.loadTexture("GUI/stars3");
        buttonTexture = Resource.loadTexture("MENU/button");

        playLoginTexture = Resource.loadTexture("GUI/playLogin");
        playConnectTexture = Resource.loadTexture("GUI/playConnect");
        playLogoutTexture = Resource.loadTexture("GUI/playLogout");

        // realStartScreen must be set before realScreen, and realScreen before initMainMenu, which
        // sizes the title and button rows from it.
        state = MENU;
        realStartScreen = 0;

        connecting = false;

        realScreen = Screen.height - realStartScreen;
        initMainMenu();
        // Adds the AudioSource that clickSound plays; the audio property on the next lines refers
        // to this component.
        gameObject.AddComponent<AudioSource>();
        audio.playOnAwake = false;
        audio.loop = false;
        audio.clip = clickAudio;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();



        // The labels are needed before the first OnGUI call, which draws them on the buttons.
        loadLocale();

        currentLevel = 0;

        // Reads the level data, saves it straight back and reads it again; levels keeps the second
        // read.
        levels = LevelStats.getData();
        LevelStats.saveData(levels);

        levels = LevelStats.getData();
        music.audio.Play();
    }

    /// <summary>
    /// Computes every rectangle once from Screen.width, Screen.height and realScreen through
    /// GUIUtil percentage helpers, so a later size change needs another call.
    /// </summary>
    void initMainMenu()
    {
        bkGroundRect = new Rect(0, 0, Screen.width, Screen.height);

        //TITLE RECT
        float length = GUIUtil.getWPercent(60f);
        float newWidth = Screen.width - length;
        float startY = GUIUtil.getHPercent(5f);
        float height = GUIUtil.getPercent(realScreen, 12f);

        // Starting at half of length and spanning Screen.width minus length centres the title
        // horizontally.
        float startX = length / 2;
        titleRect = new Rect(startX, startY, newWidth, height);

        //MENU WINDOW RECT
        float mWWidth = GUIUtil.getWPercent(75f);
        float mmwStartYTemp = GUIUtil.getHPercent(2);
        // The menu window begins just below the title: title top, plus title height, plus a small
        // gap.
        float mmwStartY = startY + height + mmwStartYTemp;
        float mmwHeight = Screen.height - mmwStartY - (GUIUtil.getWPercent(0.2f));
        float mmwWidth = GUIUtil.getWPercent(50f);

        float mcmwStartX = (mWWidth / 2);
        menuWindowRect = new Rect(mcmwStartX, mmwStartY, mmwWidth, mmwHeight);

        //MENU BUTTONS ,,PARAMS
        float mwBoffSetX = GUIUtil.getWPercent(8f);
        float mwBOffsetY = mmwWidth * 0.006f;
        float mwBStartY = startY + height + GUIUtil.getPercent(realScreen, 10f);
        // Each button is mmwHeight/6.2 tall; a 620-pixel window gives 100-pixel buttons, or 500
        // for all five before the gaps.
        float vButtons = mmwHeight / 6.2f;
        float wButtons = mmwWidth - mwBoffSetX;
        // Each button is inset by half of mwBoffSetX and is mwBoffSetX narrower than the window,
        // which leaves equal margins on both sides.
        float mwBHStartX = mcmwStartX + (mwBoffSetX / 2);

        //----->  NEW GAME
        newGameRect = new Rect(mwBHStartX, mwBStartY, wButtons, vButtons);
        // Moving down one button height plus mwBOffsetY, a gap derived from the window width,
        // stacks the next button.
        mwBStartY += vButtons + mwBOffsetY;

        //----->  ACHIEVMENTS
        achievmentsRect = new Rect(mwBHStartX, mwBStartY, wButtons, vButtons);
        mwBStartY += vButtons + mwBOffsetY;

        //----->  SCORES
        scoresRect = new Rect(mwBHStartX, mwBStartY, wButtons, vButtons);
        mwBStartY += vButtons + mwBOffsetY;

        //----->  CREDITS
        creditsRect = new Rect(mwBHStartX, mwBStartY, wButtons, vButtons);
        mwBStartY += vButtons + mwBOffsetY;

        //----->  EXIT
        exitRect = new Rect(mwBHStartX, mwBStartY, wButtons, vButtons);
        //MENU BUTTONS

        //PLAY LOGIN
        float pLHeight = GUIUtil.getHPercent(8);
        float pLWidth = GUIUtil.getHPercent(28);
        // Places the sign-in button in the bottom-left corner, with its bottom edge a small margin
        // above the screen bottom.
        float pLStartY = Screen.height - pLHeight - GUIUtil.getHPercent(2);
        float pLStartX = GUIUtil.getWPercent(2);


        playLoginRect = new Rect(pLStartX, pLStartY, pLWidth, pLHeight);
        //PLAY LOGIN

        //SECOND WINDOW-----HELP/SCORES/ACHIEVMENTS

        //WINDOW PARAMS
        float w2Width = GUIUtil.getWPercent(5);
        float w2Height = GUIUtil.getWPercent(5);

        // The secondary window is w2Width narrower and w2Height shorter than the screen and starts
        // at half of each, so it sits centred.
        float w2wWindow = Screen.width - w2Width;
        float w2hWindow = Screen.height - w2Height;

        float w2startX = w2Width / 2;
        float w2startY = w2Height / 2;

        windowRect = new Rect(w2startX, w2startY, w2wWindow, w2hWindow);


        //BACK BUTTON
        float bbyBack = w2startY + w2hWindow - vButtons - GUIUtil.getHPercent(5);
        float bbxBack = Screen.width / 2f;

        backRect = new Rect(bbxBack, bbyBack, wButtons, vButtons);


        //LEVELS
        float lSy = w2startY + GUIUtil.getPercent(w2hWindow, 30);
        float levelHeight = w2hWindow - lSy - GUIUtil.getPercent(w2hWindow, 18);

        float levelWidth = GUIUtil.getWPercent(36);

        float levelX = GUIUtil.getWPercent(32);
        levelRect = new Rect(levelX, lSy, levelWidth, levelHeight);

        // The arrow buttons are half the picture's height and start a quarter of it down, which
        // centres them vertically on the picture.
        float levelHNext = levelHeight / 2;

        float wNextPrev = GUIUtil.getWPercent(5);
        float sNextPrev = GUIUtil.getWPercent(10);

        float levelSyNext = lSy + (levelHNext / 2);

        levelNextRect = new Rect(Screen.width - GUIUtil.getWPercent(18), levelSyNext, wNextPrev, levelHNext);
        levelPrevRect = new Rect(sNextPrev, levelSyNext, wNextPrev, levelHNext);
        

        float levelsBackHeight = GUIUtil.getPercent(w2hWindow, 12);
        // The picker's back button is half the window width wide, with its left edge a quarter of
        // that width from the screen's left.
        float wLB = w2wWindow / 2;
        float xLB = wLB / 2;
        float yLB = w2startY + w2hWindow - levelsBackHeight - GUIUtil.getPercent(w2hWindow, 6);

        

        levelsBackRect = new Rect(xLB, yLB, wLB, levelsBackHeight);


        //STARS
        float sh = GUIUtil.getWPercent(3);
        float sw = GUIUtil.getWPercent(9);
        // The star strip is positioned from the picture's top-left corner, levelX and lSy.
        float sx = levelX + GUIUtil.getHPercent(10);
        float sy = lSy + GUIUtil.getHPercent(4);

        starsRect = new Rect(sx, sy, sw, sh);

    }



    /// <summary>
    /// Plays only when the source is idle, so quick repeated clicks do not restart the sound.
    /// </summary>
    void clickSound()
    {
        if (!audio.isPlaying)
        {
            audio.Play();
        }
    }


    /// <summary>
    /// Unity runs this once per GUI event, several times a frame. Each run applies fonts, checks
    /// the sign-in timeout, and draws and handles the screen named by state.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = menuSkin;

        // Font size follows screen width: 1280 pixels gives RoundToInt(30.72) = 31.
        int fontSize = Mathf.RoundToInt(Screen.width * 0.024f);

        // These change the menuSkin object itself, since GUI.skin was just set to it.
        GUI.skin.box.fontSize = fontSize;
        GUI.skin.button.fontSize = fontSize;
        GUI.skin.label.fontSize = fontSize;



        // Connect timeout: after 15 seconds of waiting the result screen is chosen from the
        // current authentication state, whether or not the callback ran. OnGUI runs for several
        // events a frame, so the time is counted at the repaint only.
        if (connecting && Event.current.type == EventType.Repaint)
        {
            connectTimer += Time.deltaTime;
        }

        if (connectTimer > 15)
        {
            // Clearing both stops the timeout from firing again on later calls.
            connecting = false;
            connectTimer = 0;

            if (!Social.localUser.authenticated)
            {
                state = LOGIN_ERROR;
            }
            else
            {
                state = LOGIN_SUCCESS;
            }
        }



        if (state == MENU)
        {
            #region menu
            // These are drawn before the buttons; IMGUI paints in call order, so the buttons
            // appear on top.
            GUI.DrawTexture(bkGroundRect, BackGroundTexture, ScaleMode.StretchToFill);

            GUI.DrawTexture(menuWindowRect, menuTexture, ScaleMode.StretchToFill);

            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

            GUI.DrawTexture(titleRect, titleTexture, ScaleMode.StretchToFill);

            // GUI.Button returns true only for the event that completes a click, so each branch
            // runs once per click.
            if (GUI.Button(newGameRect, newGameText))
            {
                clickSound();
                state = NEW_GAME;
            }

            if (GUI.Button(achievmentsRect, achievmentsText))
            {

                clickSound();


                // The platform views need a signed-in user; otherwise the NO_LOGIN screen shows
                // the nologin text.
                if (Social.localUser.authenticated)
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                    state = NO_LOGIN;
                }
            }

            if (GUI.Button(scoresRect, scoresText))
            {
                clickSound();
                if (Social.localUser.authenticated)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    state = NO_LOGIN;
                }

            }

            if (GUI.Button(creditsRect, helpText))
            {
                clickSound();
                state = HELP;
            }

            if (GUI.Button(exitRect, exitText))
            {
                clickSound();
                Application.Quit();
            }

            // Sign-in area: a button with empty text, then a texture drawn over it, chosen by the
            // sign-in and connecting state.
            if (!Social.localUser.authenticated)
            {
                if (GUI.Button(playLoginRect, string.Empty))
                {
                    // A click while connecting calls clickConnect again, which restarts the timer
                    // and issues another Authenticate.
                    clickConnect();   
                }

                if (!connecting)
                {
                    GUI.DrawTexture(playLoginRect, playLoginTexture, ScaleMode.StretchToFill);
                }
                else
                {
                    GUI.DrawTexture(playLoginRect, playConnectTexture, ScaleMode.StretchToFill);
                }
            }
            else
            {
                if (GUI.Button(playLoginRect, string.Empty))
                {
                    clickLogout();
                }
                GUI.DrawTexture(playLoginRect, playLogoutTexture, ScaleMode.StretchToFill);
            }
            #endregion
        }
        // Screens are tested with separate ifs in this order, so a click that moves to a later
        // screen draws it in the same call.
        if (state == HELP)
        {
            #region help
            GUI.DrawTexture(bkGroundRect, BackGroundTexture, ScaleMode.StretchToFill);
            GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
            GUI.Label(windowRect, instructions);

            if (GUI.Button(backRect, backText))
            {
                clickSound();
                state = MENU;
            }
            #endregion
        }
        if (state == NO_LOGIN)
        {
            #region no_login
            GUI.DrawTexture(bkGroundRect, BackGroundTexture, ScaleMode.StretchToFill);
            GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
            GUI.Label(windowRect, nologin);

            if (GUI.Button(backRect, backText))
            {
                clickSound();
                state = MENU;
            }
            #endregion
        }
        if (state == LOGIN_ERROR)
        {
            #region login_error
            GUI.DrawTexture(bkGroundRect, BackGroundTexture, ScaleMode.StretchToFill);
            GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
            GUI.Label(windowRect, errorlogin);

            if (GUI.Button(backRect, backText))
            {
                clickSound();
                state = MENU;
            }
            #endregion
        }
        if (state == LOGIN_SUCCESS)
        {
            #region login_success
            GUI.DrawTexture(bkGroundRect, BackGroundTexture, ScaleMode.StretchToFill);
            GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);
            GUI.Label(windowRect, successlogin);

            if (GUI.Button(backRect, backText))
            {
                clickSound();
                state = MENU;
            }
            #endregion 
        }
        // Level picker: switches to levelsSkin with a smaller font, where 1280 pixels gives
        // RoundToInt(24.32) = 24.
        if (state == NEW_GAME)
        {
            GUI.skin = levelsSkin;
            int fontSize2 = Mathf.RoundToInt(Screen.width * 0.019f);
            GUI.skin.box.fontSize = fontSize2;
            GUI.skin.button.fontSize = fontSize2;
            GUI.skin.label.fontSize = fontSize2; 

            
            GUI.DrawTexture(bkGroundRect, BackGroundTexture, ScaleMode.StretchToFill);
            GUI.DrawTexture(windowRect, menuTexture, ScaleMode.StretchToFill);

            // currentLevel stays within the list because the arrows appear only when a neighbour
            // exists.
            Level currentLevelData = levels.getLevel(currentLevel);

            GUI.Label(new Rect(0, -10, Screen.width, (float)Screen.height/2), currentLevelData.getName());

            if (!currentLevelData.isBlocked())
            {
                // The picture is a button with no text and the screenshot drawn over it; a click
                // loads the level's scene by its loader ID.
                if (GUI.Button(levelRect, string.Empty))
                {
                    clickSound();
                    Application.LoadLevel(currentLevelData.getLoaderID());
                }
                // The screenshot is loaded through Resource.loadTexture on every call while the
                // picker is shown.
                GUI.DrawTexture(levelRect, Resource.loadTexture(currentLevelData.getScreenShot()), ScaleMode.StretchToFill);
                
                // Star counts outside 0 to 3 fall back to the zero-star image.
                switch (currentLevelData.getStars())
                {
                    case 0:
                        GUI.DrawTexture(starsRect, stars0Texture);
                        break;
                    case 1:
                        GUI.DrawTexture(starsRect, stars1Texture);
                        break;
                    case 2:
                        GUI.DrawTexture(starsRect, stars2Texture);
                        break;
                    case 3:
                        GUI.DrawTexture(starsRect, stars3Texture);
                        break;
                    default:
                        GUI.DrawTexture(starsRect, stars0Texture);
                        break;
                }
            }
            else
            {
                // Blocked levels show the lock image and no button, so they cannot be started.
                GUI.DrawTexture(levelRect, blockedTexture);                    
            }

            // Each arrow appears only when a neighbour exists: previous needs currentLevel > 0,
            // and next needs currentLevel below getLevelCount() - 1.
            if (currentLevel > 0)
            {
                if (GUI.Button(levelPrevRect, string.Empty))
                {
                    clickSound();
                    currentLevel--;
                }
                GUI.DrawTexture(levelPrevRect, arrowBackTexture);
            }

            if (currentLevel < levels.getLevelCount()-1)
            {
                if (GUI.Button(levelNextRect, string.Empty))
                {
                    clickSound();
                    currentLevel++;
                }
                GUI.DrawTexture(levelNextRect, arrowNextTexture);
            }

            GUI.DrawTexture(levelsBackRect, buttonTexture, ScaleMode.StretchToFill); 
            if (GUI.Button(levelsBackRect, backText))
            {
                clickSound();
                state = MENU;
            }
        }
    }

    /// <summary>
    /// Starts sign-in by setting connecting and zeroing the timer before Authenticate, so the
    /// timeout counts from this click. The callback or OnGUI's 15-second check later clears
    /// connecting and picks LOGIN_SUCCESS or LOGIN_ERROR.
    /// </summary>
    void clickConnect()
    {
        clickSound();
        connecting = true;
        connectTimer = 0;
        Social.localUser.Authenticate((bool success) =>
        {
            // handle success or failure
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

    void loadLocale()
    {
        string br = System.Environment.NewLine;

        newGameText = GameLocale.getText("newGame");
        achievmentsText = GameLocale.getText("achievments");
        scoresText = GameLocale.getText("scores");
        helpText = GameLocale.getText("help");
        backText = GameLocale.getText("back");
        exitText = GameLocale.getText("exit");

        instructions = GameLocale.getInstructions();

        nologin = GameLocale.getText("nologin");
        // The error text is two localized lines joined by the platform's line break.
        errorlogin = GameLocale.getText("errorlogin") + br + GameLocale.getText("tryAgain");
        successlogin = GameLocale.getText("successlogin");
    }

    /// <summary>
    /// Signs out through the Play Games instance; OnGUI reads Social.localUser.authenticated on
    /// each call to pick the login or logout image.
    /// </summary>
    void clickLogout()
    {
        clickSound();
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }
}
