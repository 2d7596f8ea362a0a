/*
 * Drives the player character. Each frame it reads shared state on the main camera's MainScript
 * and on the Controller object to choose animations, lose conditions and bike mode, and it handles
 * taps, pickups and hazards. Bike mode is governed by biketimer, which counts down at 30 per
 * second while above -1. Above 2 the hero cannot be hit and rises; between -1 and 2 physics
 * returns; at -1 or below taps may jump again. Losing sets MainScript.lose and the greyscale
 * effect, and type picks the death animation.
 */
using UnityEngine;

public class HeroScript : MonoBehaviour {
	public bool jump;
	public float biketimer = 0;
	public int type = 0;

	public AudioClip laserdeath;
	public GameObject controller;
	public Sprite jumps;
	public Color gr;

	/// <summary>
	/// Scales a percentage to the shorter screen side, so on a 1080 by 1920 screen Perc(20) is 216
	/// pixels.
	/// </summary>
	public static float Perc (float rate){
		float shorterSide = Screen.height <= Screen.width ? Screen.height: Screen.width;
		return shorterSide / 100.0f * rate;
	}
	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {

		controller = GameObject.FindGameObjectWithTag ("Controller");
		if (controller != null) {
			GetComponent <AudioSource>().volume = controller.GetComponent<ControllerScript>().musiclevel;
		}

		// The Controller's bike flag is a one-shot request: its biketimer is copied in and the
		// flag is cleared, so the mode starts only once per request.
		if (Camera.main.GetComponent<MainScript> ().controller.GetComponent<ControllerScript>().bike) {
			GetComponent<Animator>().enabled = true;
			jump = true;
			biketimer = Camera.main.GetComponent<MainScript>().controller.GetComponent<ControllerScript>().biketimer;
			Camera.main.GetComponent<MainScript>().controller.GetComponent<ControllerScript>().bike = false;
		}

		// Going above the Controller's speed limit ends the run with type 1, which selects the
		// Death animation below.
		if (Camera.main.GetComponent<MainScript>().speed > Camera.main.GetComponent<MainScript>().controller.GetComponent<ControllerScript>().speed) {
		Camera.main.GetComponent<MainScript>().lose = true;
		type = 1;
		Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = true;

		}
				else if (!jump && !Camera.main.GetComponent<MainScript>().lose && biketimer <= -1) {
			GetComponent<Animator>().Play("Walk");
		}

		if (Camera.main.GetComponent<MainScript>().lose) {
			if(type == 1){
			GetComponent<Animator>().Play("Death");
			}
			if(type == 2){
				GetComponent<Animator>().Play("LaserDeath");
			}
		}

		// Counting stops once biketimer passes -1. For example, from 60 it reaches 2 after about
		// 1.9 seconds and settles just under -1 after about 2 seconds.
		if (biketimer > -1) {
			biketimer -= Time.deltaTime * 30.0f;
		}

		if (biketimer > 2.0f) {
			Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThresholdColor = gr;

			// The collider is off while biketimer is above 2, so lasers, bullets and other
			// triggers cannot end the run then. Meanwhile the hero is lifted kinematically until y
			// reaches -2.73.
			GetComponent<BoxCollider2D>().enabled = false;
			if (transform.position.y < -2.73f) {
				transform.Translate(Vector2.up * 3.0f * Time.deltaTime);
				GetComponent<Rigidbody2D>().isKinematic = true;
			}
			GetComponent<Animator>().Play("Bike");
			} else {
				GetComponent<BoxCollider2D>().enabled = true;
			}

		if (biketimer > -1 && biketimer < 2.0f) {
			jump = false;
			GetComponent<Rigidbody2D>().isKinematic = false;
		}

		// Pausing freezes the Animator and the body; otherwise the body is released only when bike
		// mode is not holding it kinematic.
		if (Camera.main.GetComponent<MainScript> ().pause) {
			GetComponent<Animator>().enabled = false;
			GetComponent<Rigidbody2D>().isKinematic = true;
		} else if (biketimer < 2.0f) {
			GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}

	private void OnCollisionEnter2D(){
		jump = false;
		GetComponent<Animator>().enabled = true;
	}

	private void OnTriggerEnter2D(Collider2D myCol){
		if (!Camera.main.GetComponent<MainScript> ().lose && !Camera.main.GetComponent<MainScript> ().pause) {
			if(myCol.tag == "Laser"){
				type = 2;
				Camera.main.GetComponent<MainScript>().lose = true;
				Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = true;
			}
			if(myCol.tag == "Wall"){
				Camera.main.GetComponent<MainScript>().speed -= Random.Range(5,20);
			}
			if(myCol.tag == "Coin"){
				Camera.main.GetComponent<MainScript>().coins ++;
				Object.Destroy(myCol.gameObject);
			}
			if(myCol.tag == "Card"){
				GetComponent<Animator>().enabled = true;
				jump = true;
				biketimer = Camera.main.GetComponent<MainScript>().controller.GetComponent<ControllerScript>().biketimer;
				Object.Destroy(myCol.gameObject);
			}
			if(myCol.tag == "Bullet"){
				type = 2;
				GetComponent<AudioSource>().PlayOneShot(laserdeath);
				Camera.main.GetComponent<MainScript>().lose = true;
				Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = true;
				Object.Destroy(myCol.gameObject);
			}
		}
	}

	private void OnGUI(){
		if (!Camera.main.GetComponent<MainScript> ().pause && !Camera.main.GetComponent<MainScript> ().lose) {
			if (!jump) {
				// These three rects repeat MainScript's plus, minus and pause buttons, so a tap on
				// any of them is not read as a jump.
				Rect plusButton = new Rect (0, Screen.height - Perc (20.0f), Perc (20.0f), Perc (20.0f));
				if (!plusButton.Contains (Event.current.mousePosition)) {
					Rect minusButton = new Rect (Screen.width - Perc (20.0f), Screen.height - Perc (20.0f), Perc (20.0f), Perc (20.0f));
					if (!minusButton.Contains (Event.current.mousePosition)) {
						Rect pauseButton = new Rect (Screen.width - Perc (14.0f), Perc (2.0f), Perc (12.0f), Perc (12.0f));
						if (!pauseButton.Contains (Event.current.mousePosition)) {
							if (Input.GetMouseButtonDown (0) && biketimer <= -1) {
								// Each jump also adds 20 to 39 to MainScript.speed, because the
								// integer Random.Range excludes its upper bound.
								GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 280);
								Camera.main.GetComponent<MainScript> ().speed += Random.Range (20, 40);
								jump = true;
							}
						}
					}
				}
			}

			if (jump && biketimer <= 2.0f && !Camera.main.GetComponent<MainScript> ().pause) {
				GetComponent<Animator> ().enabled = false;
				GetComponent<SpriteRenderer> ().sprite = jumps;
			}
		}
	}
}
