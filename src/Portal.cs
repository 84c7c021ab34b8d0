using UnityEngine;

/// <summary>
/// Clase que representa el comportamiento y funcionamiento del portal final de nivel del juego.
/// </summary>
public class Portal : MonoBehaviour {

	// Variable con contenido musical de la clase.
	public MusicHandler music;
	
	// Variable que representa la activación/desactivación de la escena de victoria
	private bool start;
	
	// GUI skin del menu que aparece al ganar una partida.
	private GUISkin menuSkin;
	
	// Textura del menu (ventana).
	private Texture2D menuTexture;

	// Rectangulo del menu de victoria.
	private Rect menuRect;

	// Rectangulo del boton de volver atrás.
	private Rect backRect;

	// Rectangulo del boton de continuar.
	private Rect continueRect;

	// Rectangulo que detalla las estadísticas de juego al ganar.
	private Rect staticsRect;

	// Texto para el boton de continuar.
	private string continueText;

	// Texto de estadísticas con nº de intentos.
	private string atemptsText;

	// Texto de estadísticas con la puntuación obtenida.
	private string scoreText;

	// Texto de estadísticas con nº de orbes recogidos.
	private string orbsText;

	// Texto para el boton de backMenu.
	private string backText;

	// Nº de puntos conseguidos en la partida.
	private int score;

	// Nº máximo de puntos que se pueden conseguir en la partida.
	private int maximumScore;

	// Nº máximo de orbes que se pueden capturar en la partida.
	private int maximumOrbs;

	// Nº de orbes capturados en total.
	private int orbs;

	/// <summary>
	/// Metodo que se ejecuta cuando el juego se inicia. Se inicializan todas las variables, GUI skins y assets del cual
	/// se dispone dentro del juego.
	/// </summary>
	void Start () {
		orbs = 0;
		score = 0;
		menuSkin = Resource.loadSkin("Holographic/Menu");

		menuTexture = Resource.loadTexture("GUI/menuWin");

		start = false;
		if (music == null) {
			Debug.LogError("Music Not Found");
		}
	
		continueText = GameLocale.getText("continue");
		backText = GameLocale.getText("backMenu");
		atemptsText = GameLocale.getText("attepts")+": ";
		scoreText = GameLocale.getText("score")+": ";
		orbsText = GameLocale.getText("orbs")+": ";
		
		// Calculo de los rectangulos superiores.
		float hInc = GUIUtil.getWPercent(10);
		// The rectangles are computed once from the screen size here and do not follow a later
		// resize. With hInc 100 and vInc 96 on a 1000x800 screen, menuRect is (50, 48, 900, 704).
		float vInc = GUIUtil.getHPercent(12);
		
		float WWidth = Screen.width - hInc;
		float wHeight = Screen.height - vInc;
		
		float x = hInc / 2;
		float y = vInc /2;
		
		
		menuRect = new Rect ( x, y, WWidth , wHeight );
		
		// Calculo de los rectangulos inferiores.
		float width = GUIUtil.getWPercent(3);
		float height = GUIUtil.getHPercent(8);
		
		float btWidth = GUIUtil.getWPercent(35);
		float btHeight = GUIUtil.getHPercent(16);
		
		float xInit1 = x + width;
		// Both buttons share one row, sitting height above the menu's bottom edge. Back is inset
		// by width from the left and continue by width from the right.
		float yActual = y + wHeight - (btHeight + height);
		
		float xInit2 = x + WWidth - (btWidth + width);
		
		
		backRect = new Rect ( xInit1, yActual, btWidth, btHeight );
		
		continueRect = new Rect ( xInit2, yActual, btWidth, btHeight );

		// Rectangulo de estadisticas.
		staticsRect = new Rect(x, y / 1.6f , WWidth , wHeight );
	}
	
	/*
	 * Metodo que se llama cuando un objeto impacta con el Portal de victoria del juego.
	 */
	void OnTriggerEnter(Collider other){
		if (other.transform.root.gameObject.name == "C_PLAYER") {
			audio.Play(); // Sonido de victoria.
			MPlayer player = other.transform.root.gameObject.GetComponent<MPlayer>();
			player.victoryScene();
			music.stopMusic();
			LevelData datos = LevelStats.getData();
			
			// Cojer el nº de orbes recogidos y guardarlos.
			orbs = other.transform.root.gameObject.GetComponent<PlayerHUD>().getCollectables();
			
			// Progress is saved before the score and achievement checks below read from datos and
			// mapa.
			datos.savePlayerData(Application.loadedLevel,GameOver.getAttempts(),orbs); // Guardamos los datos.
			
			// Guardado de la puntuación.
			Level mapa = datos.getLevelbyId(Application.loadedLevel);
			score = mapa.calculateScore(GameOver.getAttempts(),orbs);
			maximumScore = mapa.getMaximumScore();
			maximumOrbs = mapa.getCollectibles();
			
			// Each achievement check below is independent, so one win can unlock several, such as
			// all three score tiers once the total reaches 50000.
			Achievments.saveScore();
			
			/**
			 * Checkeo de los logros.
			 */
			// Survivor. Ganar el nivel sin haber muerto. 
			if (GameOver.getAttempts() == 1) {	
				Achievments.unlockAchievment(Achievments.SURVIVOR);
			}
			
			// Collector. Capturar todos los orbes del escenario
			if (mapa.getCollectibles() == orbs) {
				Achievments.unlockAchievment(Achievments.COLLECTOR);
			}
			
			// Perfect Record. Conseguir tres estrellas en una misión.
			if (mapa.calculateStars(score) == 3) {
				Achievments.unlockAchievment(Achievments.PERFECT_RECORD);
			}
			
			// Bronze Score. Conseguir 10.000 puntos repartidos entre todos los niveles.
			if (datos.getTotalScore() >= 10000) {
				Achievments.unlockAchievment(Achievments.BRONZE_SCORE);
			}
			
			// Silver Score. Conseguir 30.000 puntos repartidos entre todos los niveles.
			if (datos.getTotalScore() >= 30000) {
				Achievments.unlockAchievment(Achievments.SILVER_SCORE);
			}
			
			// Gold Score. Conseguir 50.000 puntos repartidos entre todos los niveles.
			if (datos.getTotalScore() >= 50000) {
				Achievments.unlockAchievment(Achievments.GOLD_SCORE);
			}
			
			
			// start is never cleared in this class, so the results screen stays up until a scene
			// loads. A second trigger entry repeats the sound, the save and the checks.
			start = true;
		}
	}
	
	/*
	 * Metodo que renderiza la escena de victoria del juego.
	 */
	void OnGUI(){
		if (start) {
			GUI.skin = menuSkin;
			// Font size scales with screen width: 1280 pixels gives 30.72, which rounds to 31.
			int textFS = Mathf.RoundToInt(Screen.width * 0.024f);

			GUI.skin.box.fontSize = textFS;
			GUI.skin.button.fontSize = textFS;
			GUI.skin.label.fontSize = textFS;
			
			GUI.skin = menuSkin;
			
			string espacio = System.Environment.NewLine;

			// Menu.
			GUI.DrawTexture( menuRect, menuTexture, ScaleMode.StretchToFill);

			// Estadisticas de juego
			string stadistics = atemptsText + GameOver.getAttempts();
			stadistics = stadistics + espacio + orbsText + orbs + " / " + maximumOrbs;
			
			stadistics = stadistics + espacio + scoreText + score + " / " +maximumScore;

			GUI.Label(staticsRect,stadistics);

			// Botones.
			if( GUI.Button(backRect, backText) ) {
				// Going back leaves the attempt counter as it is, unlike continuing.
				Application.LoadLevel(GameScenes.MENU);
			}
			
			if( GUI.Button(continueRect,continueText) ) {
				// Attempts are reset before loading, so the next level starts its own count.
				GameOver.restartAttempts();

				int next = Application.loadedLevel + 1;
				// When no scene can be loaded at the next build index, the menu is loaded instead.
				if ( Application.CanStreamedLevelBeLoaded(next) ) {
					Application.LoadLevel(next);
				} else {
					GameOver.restartAttempts();
					Application.LoadLevel(GameScenes.MENU);
				}
			}
		}
	}
}
