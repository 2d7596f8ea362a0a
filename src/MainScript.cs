/*
 * Runs the game loop from the main camera. It holds the shared speed, score and coins and the
 * pause and lose flags that the hero, gun and laser scripts read. It turns speed into time scale
 * and image effects, and it draws the HUD and the pause and lose dialogs. Coins and best score are
 * read from PlayerPrefs at start and written back before each scene change. Speed drifts down over
 * time and is raised by jumps and the plus button; HeroScript ends the run when speed passes the
 * Controller's limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScript : MonoBehaviour {
	public GUISkin main;
	public GUISkin boxes;
	public GameObject high;
	public float speed = 0;
	public float timer = 0;
	public float blend = 0;
	public int score = 0;
	public int maxscore = 0;
	public int coins = 0;

	public Texture2D plus;
	public Texture2D minus;
	public Texture2D pauset;

	public GameObject hero;
	public GameObject heart;
	public GameObject controller;
	public List<GameObject> points;
	public List<GameObject> badpoints;
	
	public Texture2D coint;
	
	public bool pause = false;
	public bool lose = false;
	
	public Color dark;
	public Color white;

	/// <summary>
	/// Uses the same shorter-side percentage as HeroScript; the button rects built with it must
	/// stay in step with HeroScript's tap exclusion.
	/// </summary>
	public static float Perc (float rate){
		float shorterSide = Screen.height <= Screen.width ? Screen.height: Screen.width;
		return shorterSide / 100.0f * rate;
	}
	
	// Use this for initialization
	private void Start () {
		// Load runs before speed and timer are set and uses the current fields as defaults, so
		// with no saved data coins and maxscore stay 0.
		Load ();
		speed = 75;
		timer = 100;
	}

	private void Save () {
		// The best score is stored only when it has been beaten, while coins are always written.
		if (score > maxscore) {
			PlayerPrefs.SetInt ("maxscore", score);
		}

		PlayerPrefs.SetInt ("money", coins);
	}

	private void Load (){
		coins = PlayerPrefs.GetInt ("money", coins);
		maxscore = PlayerPrefs.GetInt ("maxscore", maxscore);
	}

	// Update is called once per frame
	private void Update () {
		// The controller and hero are looked up every frame, and the point lists are rebuilt from
		// tags each frame rather than kept between frames.
		controller = GameObject.FindGameObjectWithTag ("Controller");
		if (controller != null) {
			GetComponent <AudioSource>().volume = controller.GetComponent<ControllerScript>().musiclevel;
		}

		hero = GameObject.FindGameObjectWithTag ("Player");
		points.Clear ();
		badpoints.Clear ();
		
		points.AddRange (GameObject.FindGameObjectsWithTag ("Point"));
		badpoints.AddRange (GameObject.FindGameObjectsWithTag ("PointBlue"));
		
		if (!lose && !pause) {
			if (hero.GetComponent<HeroScript>().biketimer < 2.0f) {
				// The timer falls by 60 per second. When it runs out, score gains 1 to 9, speed
				// loses 5 to 14, and the timer is reset to 90 to 269, which is about 1.5 to 4.5
				// seconds.
				timer -= Time.deltaTime * 60.0f;
				if (timer <= 0) {
					score += Random.Range (1, 10);
					speed -= Random.Range (5, 15);
					timer = Random.Range (90, 270);
				}
				// Speed selects a band: above 150 time runs at 1.5 with strong bloom, between 60
				// and 150 at normal time, and below 60 at half time in greyscale. At exactly 60 or
				// 150 no band matches, so the previous time scale is kept.
				if (speed > 150) {
					Time.timeScale = 1.5f;
					high.GetComponent<SpriteRenderer>().enabled = true;
					GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = false;
					GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity = 0.55f;
					blend = 1.0f;
				} else {
					high.GetComponent<SpriteRenderer>().enabled = false;
				}
				if (speed < 150 && speed > 60) {
					Time.timeScale = 1.0f;
					GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = false;
					GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity = 0.35f;
					// This reduces to speed times 0.01, so a speed of 80 gives a blend of 0.8.
					blend = 1.0f - (1.0f-speed*0.01f);
				}
				if (speed < 60) {
					Time.timeScale = 0.5f;
					blend = 0.2f;
					GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity = 0.15f;
					GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = true;
					
				}
			}
			// The music plays at a higher pitch while the hero is in bike mode.
			if (hero.GetComponent<HeroScript> ().biketimer > 2.0f) {
			GetComponent <AudioSource>().pitch = 1.3f;
			} else {
				GetComponent <AudioSource>().pitch = 1.0f;
			}
		}

		// The bloom threshold is updated even when the run is lost or paused, using the last
		// blend.
		GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThresholdColor = Color.Lerp (dark, white, blend);
	}
	
	private void OnGUI(){
		GUI.skin = main;
		main.label.fontSize = Mathf.FloorToInt (Perc (5.0f));
		main.button.fontSize = Mathf.FloorToInt (Perc (6.0f));
		GUI.DrawTexture (new Rect (0, 0, 100.0f, 100.0f), coint);
		GUI.Label (new Rect (90, 30, Perc (30.0f), 60), "" + coins);
		main.label.alignment = TextAnchor.UpperCenter;
		GUI.Label (new Rect (Screen.width /2 - Perc (15.0f), 70, Perc (30.0f), 60), "" + speed);
		main.label.alignment = TextAnchor.UpperLeft;


		// The lose dialog picks its text by the Controller's russian field, with 0 giving English.
		// It shows the current score as best when that score is not below maxscore, because Save
		// has not stored it yet.
		if (lose) {
			GUI.skin = boxes;
			GUI.Box (new Rect (Screen.width/2 - Perc(30.0f), Screen.height/2 - Perc(30.0f), Perc(60.0f), Perc(60.0f)), "");
			if(controller.GetComponent<ControllerScript>().russian == 0){
				boxes.label.alignment = TextAnchor.UpperCenter;
			GUI.Label (new Rect (Screen.width/2 - Perc(25.0f), Screen.height/2 - Perc(20.0f), Perc(50.0f), Perc(10.0f)), "Your score: " + score);
				if (score < maxscore) {
					GUI.Label (new Rect (Screen.width/2 - Perc (25.0f), Screen.height/2 - Perc (15.0f), Perc (50.0f), Perc (10.0f)), "Best score: " + maxscore);
				} else {
					GUI.Label (new Rect (Screen.width/2 - Perc (25.0f), Screen.height/2 - Perc (15.0f), Perc (50.0f), Perc (10.0f)), "Best score: " + score);
				}
			boxes.label.alignment = TextAnchor.UpperLeft;

			// Both buttons save first; level 1 restarts the run and level 0 opens the menu.
			if(GUI.Button (new Rect (Screen.width /2 - Perc(10.0f), Screen.height/2 - Perc(5.0f), Perc(20.0f), Perc(10.0f)), "Try again")){
					Save ();
					Application.LoadLevel(1);
				}
			
			if(GUI.Button (new Rect (Screen.width /2 - Perc(10.0f), Screen.height/2 + Perc(10.0f), Perc(20.0f), Perc(10.0f)), "To menu")){
					Save ();
					Application.LoadLevel(0);
				}
			} else {
				boxes.label.alignment = TextAnchor.UpperCenter;
				GUI.Label (new Rect (Screen.width/2 - Perc(25.0f), Screen.height/2 - Perc(20.0f), Perc(50.0f), Perc(10.0f)), "Вы набрали: " + score);
				if (score < maxscore) {
					GUI.Label (new Rect (Screen.width/2 - Perc (25.0f), Screen.height/2 - Perc (15.0f), Perc (50.0f), Perc (10.0f)), "Лучший результат: " + maxscore);
				} else {
					GUI.Label (new Rect (Screen.width/2 - Perc (25.0f), Screen.height/2 - Perc (15.0f), Perc (50.0f), Perc (10.0f)), "Лучший результат: " + score);
				}
				boxes.label.alignment = TextAnchor.UpperLeft;
				
				if(GUI.Button (new Rect (Screen.width /2 - Perc(10.0f), Screen.height/2 - Perc(5.0f), Perc(20.0f), Perc(10.0f)), "Заново")){
					Save ();
					Application.LoadLevel(1);
				}
				
				if(GUI.Button (new Rect (Screen.width /2 - Perc(10.0f), Screen.height/2 + Perc(10.0f), Perc(20.0f), Perc(10.0f)), "В меню")){
					Save ();
					Application.LoadLevel(0);
				}
			}
		}


		// The pause dialog's slider writes musiclevel in the range 0 to 0.8, and the gun, hero and
		// main scripts copy that value into their AudioSource volume every frame.
		if (pause) {
			GUI.skin = boxes;
			GUI.Box (new Rect (Screen.width/2 - Perc(30.0f), Screen.height/2 - Perc(30.0f), Perc(60.0f), Perc(60.0f)), "");
			if(controller.GetComponent<ControllerScript>().russian == 0){
				boxes.label.alignment = TextAnchor.UpperCenter;
			GUI.Label (new Rect (Screen.width/2 - Perc(25.0f), Screen.height/2 - Perc(22.0f), Perc(50.0f), Perc(7.0f)), "Sound");
			boxes.label.alignment = TextAnchor.UpperLeft;
			controller.GetComponent<ControllerScript>().musiclevel = GUI.HorizontalSlider (new Rect (Screen.width/2 - Perc(20.0f), Screen.height/2 - Perc(15.0f), Perc(40.0f), Perc(6.0f)), controller.GetComponent<ControllerScript>().musiclevel, 0.0f, 0.8f);
			// Continue sets time scale to 1, and the next Update then applies the time scale of
			// the band for the current speed.
			if (GUI.Button (new Rect (Screen.width/2 - Perc(12.0f), Screen.height/2 - Perc(6.0f), Perc(24.0f), Perc(12.0f)), "Continue")) {
					pause = false;
					Time.timeScale = 1.0f;
				}
			
			// Time scale is reset before leaving because pausing set it to 0, and it would
			// otherwise carry into the loaded scene.
			if (GUI.Button (new Rect (Screen.width/2 - Perc(12.0f), Screen.height/2 + Perc(8.0f), Perc(24.0f), Perc(12.0f)), "To menu")) {
				Save ();
					Time.timeScale = 1.0f;
					Application.LoadLevel(0);
				}
			} else {
				boxes.label.alignment = TextAnchor.UpperCenter;
				GUI.Label (new Rect (Screen.width/2 - Perc(25.0f), Screen.height/2 - Perc(22.0f), Perc(50.0f), Perc(7.0f)), "Звук");
				boxes.label.alignment = TextAnchor.UpperLeft;
				controller.GetComponent<ControllerScript>().musiclevel = GUI.HorizontalSlider (new Rect (Screen.width/2 - Perc(20.0f), Screen.height/2 - Perc(15.0f), Perc(40.0f), Perc(6.0f)), controller.GetComponent<ControllerScript>().musiclevel, 0.0f, 0.8f);
				if (GUI.Button (new Rect (Screen.width/2 - Perc(12.0f), Screen.height/2 - Perc(6.0f), Perc(24.0f), Perc(12.0f)), "Продолжить")) {
					pause = false;
					Time.timeScale = 1.0f;
				}
				
				if (GUI.Button (new Rect (Screen.width/2 - Perc(12.0f), Screen.height/2 + Perc(8.0f), Perc(24.0f), Perc(12.0f)), "Выход")) {
					Save();
					Time.timeScale = 1.0f;
					Application.LoadLevel(0);
				}
			}
		}
		if (!lose && !pause) {
			// The plus and minus buttons act only outside bike mode. Each press changes speed by
			// 10 to 14, and minus is ignored at a speed of 60 or below.
			if(GUI.Button(new Rect(0,Screen.height - Perc(20.0f),Perc(20.0f),Perc(20.0f)), plus) && hero.GetComponent<HeroScript>().biketimer <= -1.0f){
				speed += Random.Range(10,15);
			}
			
			if(GUI.Button(new Rect(Screen.width - Perc(20.0f),Screen.height - Perc(20.0f),Perc(20.0f),Perc(20.0f)), minus) && hero.GetComponent<HeroScript>().biketimer <= -1.0f && speed > 60){
				speed -= Random.Range(10,15);
			}
			
			// Pausing sets time scale to 0, which LaserScript checks and which stops all movement
			// based on Time.deltaTime.
			if(GUI.Button (new Rect(Screen.width - Perc(14.0f), Perc(2.0f), Perc(12.0f), Perc(12.0f)), pauset)){
				pause = true;
				Time.timeScale = 0.0f;
			}
		}
	}
}
