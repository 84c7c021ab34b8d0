using UnityEngine;

/// <summary>
/// Clase que representa el comportamiento y funcionamiento del obstaculo de spikes del juego.
/// </summary>
public class Spikes : MonoBehaviour {

	// Valor del temporizador.
	private const float TRIGGER = 0.6f;

	// Estado de movimiento de los spikes dentro de la maquina de estados.
	private const int MOVING = 3;

	// Estado de arriba de los spikes dentro de la maquina de estados.
	private const int UP = 1;

	// Estado de abajo de los spikes dentro de la maquina de estados.
	private const int DOWN = 2;

	// Constante de redondeo para mover los spikes.
	private const float stopRange = 200f;

	// Velocidad de movimiento de los spikes.
	private const float speed = 0.5f;

	public Transform up;

	private Vector3 down;

	// Variable que lleva la cuenta del tiempo que los spikes llevan en un estado.
	private float timer = 0;

	// Estado actual en el que se encuentran los spikes.
	private int state;

	// Dirección en la que se mueven actualmente los spikes en el estado "Moving".
	private int direction;

	/// <summary>
	/// Metodo que se ejecuta una vez cuando el objeto es creado.
	/// </summary>
	void Start () {
		state = DOWN;
		timer = 0;
		// The hidden position is taken from wherever the object sits at start, so it must be
		// placed lowered in the scene, and up must be assigned.
		down = gameObject.transform.position;
	}

	/// <summary>
	/// Metodo que se ejecuta en cada frame en el que el juego esta en funcionamiento.
	/// </summary>
	void Update () {
		if (state == MOVING) {
			if (direction == DOWN) {
				moveDown();
			} else {
				moveUp();
			} 
		} else {
			// The timer only advances while the spikes are at rest, so they pause 0.6 seconds at
			// each end.
			timer = timer + Time.deltaTime;
			if (timer >= TRIGGER){
				timer = 0;
				// Setting MOVING after the first step overrides any arrival it reports, and stops
				// the DOWN check below from also firing this frame.
				if (state == UP){
					moveDown();
					direction = DOWN;
					state = MOVING;
				}
				if (state == DOWN) {
					moveUp();
					direction = UP;
					state = MOVING;
				}
			}
		}
	
	}

	/// <summary>
	/// Metodo que se ejecuta cuando se cumplen ciertas condiciones, que mueve los spikes hacia arriba
	/// para amenazar los otros objetos del escenario.
	/// </summary>
	private void moveUp(){
		// Each frame covers half the remaining distance, so travel time depends on frame rate: a 1
		// unit gap becomes 0.5, 0.25 and 0.125 after three frames.
		gameObject.transform.position  = Vector3.Lerp(gameObject.transform.position,up.position,speed);
		// Only y is compared, in steps of 1/200 unit, so the move ends once both heights round to
		// the same 0.005 bucket.
		float valRedondeado = Mathf.Round(gameObject.transform.position.y * stopRange);
		float valRedondeado2 = Mathf.Round(up.position.y * stopRange);
		if (valRedondeado == valRedondeado2) {
			state = UP;
		}
	}

	/// <summary>
	/// Metodo que se ejecuta cuando se cumplen ciertas condiciones, que mueve los spikes hacia abajo
	/// para esconderlos en el mapa.
	/// </summary>
	private void moveDown () {		
		gameObject.transform.position  = Vector3.Lerp(gameObject.transform.position,down,speed);		
		float valRedondeado = Mathf.Round(gameObject.transform.position.y * stopRange);
		float valRedondeado2 = Mathf.Round(down.y * stopRange);
		if (valRedondeado == valRedondeado2) {		
			state = DOWN;
		}
	}

	/*
	 * Metodo que se llama cuando un objeto impacta con el obstáculo de spikes.
	 */
	void OnTriggerEnter(Collider other){
		if (other.transform.root.gameObject.name == "C_PLAYER") {
			MPlayer player = other.transform.root.gameObject.GetComponent<MPlayer>();
			player.die(true,GameOver.BLOOD);
		} 
	}
}
