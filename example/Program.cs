/*
 * Drives the game scripts from text commands in place of the Unity player. Start fixes the
 * culture, points saved settings at a file, hands Host the two scene builders and draws one frame.
 * The order of the builders sets their level index: Menu is 0 and Run is 1. Main then feeds each
 * input line to Do, which turns it into frames, a click, a contact or a report. Menu and Run only
 * create objects and fill script fields with blank named art, sound and skins; what the game does
 * comes from the scripts that Host calls during frames and contacts.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The start: builds the menu (level 0) and run (level 1) scenes from the scripts, with blank named
/// placeholders for art and sound, starts at the menu and plays the commands read one a line.
/// </summary>
public static class Program {
	public static void Main () {
		Start ("prefs.txt");
		string line;
		// Host.quit is tested before reading, so no line is consumed once a script has quit; end
		// of input also ends the loop.
		while (!Host.quit && (line = System.Console.ReadLine ()) != null && Do (line, System.Console.Out)) {
		}
	}

	/// <summary>
	/// Loads the menu with saved settings in the given file and draws its first frame.
	/// </summary>
	public static void Start (string prefs) {
		// Parsing in Do and the numbers written by Show use the current culture, so fixing it
		// keeps '.' as the decimal point ("click 783.5 300") whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.prefs = prefs;
		// Begin runs scenes[0], the menu, at once; Run is scene 1 and starts only when a script
		// asks for level 1, which Host loads at the end of that frame.
		Host.Begin (Menu, Run);
		// One frame runs Start, Update and OnGUI, so Host.drawn already holds the menu's calls
		// before the first command.
		Host.Frame ();
	}

	/// <summary>
	/// Runs one command; false once it is quit.
	/// </summary>
	public static bool Do (string line, TextWriter output) {
		// Repeated spaces give no empty words, so a blank line has no words and falls to the empty
		// case; a missing or non-numeric argument below throws out of Do.
		string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0]) {
		case "":
			break;
		case "frames":
			// Stops early if a script quits partway; a count of zero or less runs no frame.
			for (int i = int.Parse (words[1]); i > 0 && !Host.quit; i--) {
				Host.Frame ();
			}
			break;
		case "click":
			// X and Y are pixels from the top-left; the whole frame runs with the press, and the
			// first button or slider under it takes it.
			Host.Click (float.Parse (words[1]), float.Parse (words[2]));
			break;
		case "touch":
			Contact ("OnTriggerEnter2D", words, output);
			break;
		case "part":
			Contact ("OnTriggerExit2D", words, output);
			break;
		case "hit":
			Contact ("OnCollisionEnter2D", words, output);
			break;
		case "show":
			Show (output);
			break;
		case "quit":
			return false;
		default:
			output.WriteLine ("commands: frames N, click X Y, touch A B, part A B, hit A B, show, quit");
			break;
		}
		// False when a script called Application.Quit during this command.
		return !Host.quit;
	}

	/// <summary>
	/// Each tag resolves to the first live object that has it, in creation order; prefabs are not
	/// live, so only their spawned clones are found. When both tags are missing, only the first is
	/// named.
	/// </summary>
	static void Contact (string message, string[] words, TextWriter output) {
		GameObject a = GameObject.FindGameObjectWithTag (words[1]);
		GameObject b = GameObject.FindGameObjectWithTag (words[2]);
		if (a == null || b == null) {
			output.WriteLine ("no live object tagged " + (a == null ? words[1] : words[2]));
		} else if (!Host.Contact (message, a, b)) {
			output.WriteLine ("no contact: a collider is missing or off");
		}
	}

	/// <summary>
	/// What the last frame drew, the time scale, and a line per live object.
	/// </summary>
	static void Show (TextWriter output) {
		// Host clears drawn at the start of each frame's OnGUI pass, so this lists only the latest
		// frame; contacts add nothing.
		foreach (string call in Host.drawn) {
			output.WriteLine (call);
		}
		output.WriteLine ("time scale " + Time.timeScale);
		// Objects are listed in creation order, clones after the scene's own; a destroyed one
		// stays until the end of its frame or contact.
		foreach (GameObject o in Host.objects) {
			Vector3 p = o.transform.position;
			string line = string.Format ("{0} [{1}] at {2:0.##},{3:0.##},{4:0.##}", o.name, o.tag, p.x, p.y, p.z);
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer> ();
			if (sprite != null) {
				line += "; sprite " + sprite.sprite.name + (sprite.enabled ? " shown" : " hidden");
			}
			Animator animator = o.GetComponent<Animator> ();
			if (animator != null) {
				// state stays null, shown as none, until a script calls Play.
				line += "; animation " + (animator.state ?? "none") + (animator.enabled ? " running" : " stopped");
			}
			AudioSource audio = o.GetComponent<AudioSource> ();
			if (audio != null) {
				line += "; audio volume " + audio.volume + " pitch " + audio.pitch + " last " + (audio.played == null ? "none" : audio.played.name);
			}
			Collider2D collider = o.GetComponent<Collider2D> ();
			if (collider != null) {
				line += "; collider " + (collider.enabled ? "on" : "off");
			}
			Grayscale grayscale = o.GetComponent<Grayscale> ();
			if (grayscale != null) {
				line += "; grayscale " + (grayscale.enabled ? "on" : "off");
			}
			Bloom bloom = o.GetComponent<Bloom> ();
			if (bloom != null) {
				line += "; bloom " + bloom.bloomIntensity;
			}
			output.WriteLine (line);
		}
	}

	static void Menu () {
		// Each menu load makes a fresh camera; objects of the previous scene that were not kept
		// are dropped before this builder runs.
		MenuScript menu = MainCamera ().AddComponent<MenuScript> ();
		menu.main = new GUISkin ();
		menu.shopg = new GUISkin ();
		menu.boxes = new GUISkin ();
		menu.back = Art ("back");
		menu.up1 = Art ("up1");
		menu.up2 = Art ("up2");
		menu.up3 = Art ("up3");
		menu.coinst = Art ("coin");
		menu.backt = Art ("shop background");
		menu.frame = Art ("frame");
		menu.shopt = Art ("shop");
		// The controller outlives scene loads, so only the first menu makes one.
		if (GameObject.FindGameObjectWithTag ("Controller") == null) {
			// The tag lets the check above find it after the next load; it is live, so its script
			// gets Awake as soon as it is added.
			GameObject controller = new GameObject ("Controller");
			controller.tag = "Controller";
			controller.AddComponent<ControllerScript> ();
		}
	}

	static void Run () {
		GameObject camera = MainCamera ();
		// In each pass, Host runs behaviours object by object in creation order, so the camera's
		// MainScript runs before the hero and the other objects made below.
		MainScript main = camera.AddComponent<MainScript> ();
		camera.AddComponent<Grayscale> ();
		camera.AddComponent<Bloom> ();
		main.main = new GUISkin ();
		main.boxes = new GUISkin ();
		main.plus = Art ("plus");
		main.minus = Art ("minus");
		main.pauset = Art ("pause");
		main.coint = Art ("coin");
		main.points = new List<GameObject> ();
		main.badpoints = new List<GameObject> ();
		main.dark = new Color (0.2f, 0.2f, 0.2f);
		main.white = new Color (1f, 1f, 1f);

		GameObject hero = Thing ("Hero", "Player", false, true);
		hero.transform.position = new Vector3 (-2f, -4.2f, 0f);
		// HeroScript gets Awake now, before the AudioSource, Animator and Rigidbody2D below exist
		// on the hero.
		HeroScript heroScript = hero.AddComponent<HeroScript> ();
		heroScript.laserdeath = new AudioClip { name = "laserdeath" };
		heroScript.jumps = new Sprite { name = "jump" };
		heroScript.gr = new Color (0.5f, 0.8f, 1f);
		hero.AddComponent<AudioSource> ();
		hero.AddComponent<Animator> ();
		hero.AddComponent<Rigidbody2D> ();

		// High is live but has no collider, so it takes no contacts.
		main.high = Thing ("High", "Untagged", false, false);

		GameObject laser = Thing ("Laser", "Laser", false, true);
		laser.transform.position = new Vector3 (-8f, -4.2f, 0f);
		laser.AddComponent<LaserScript> ();

		GameObject floor = Scenery ("Floor", "Floor", false, 2f, 6f);
		floor.transform.position = new Vector3 (-1.58f, -5.2f, 6f);
		ParallaxScript floorScript = floor.GetComponent<ParallaxScript> ();
		floorScript.type = 1;
		// This second floor is a prefab whose pol points at itself; Instantiate copies fields as
		// they stand, so each clone's pol refers to this prefab, not to the clone.
		floorScript.pol = Scenery ("Floor", "Floor", true, 2f, 6f);
		floorScript.pol.GetComponent<ParallaxScript> ().type = 1;
		floorScript.pol.GetComponent<ParallaxScript> ().pol = floorScript.pol;

		// Made directly, so the spawner has no sprite or collider.
		GameObject spawner = new GameObject ("Spawner");
		spawner.transform.position = new Vector3 (10f, 0f, 0f);
		SpawnScript spawn = spawner.AddComponent<SpawnScript> ();
		spawn.building1 = Scenery ("Building", "Untagged", true, 1f, 3f);
		spawn.building2 = Scenery ("Tower", "Untagged", true, 1f, 3f);
		spawn.wall = Scenery ("Wall", "Wall", true, 2f, 6f);
		spawn.turret = Scenery ("Turret", "Untagged", true, 2f, 6f);
		// The turret is a prefab, so GunScript gets no Awake here; each clone gets its own copy of
		// it and Awake when Instantiate makes it.
		GunScript gun = spawn.turret.AddComponent<GunScript> ();
		gun.shoot = new AudioClip { name = "shoot" };
		gun.bullet = Scenery ("Bullet", "Bullet", true, 5f, 9f);
		spawn.turret.AddComponent<AudioSource> ();
		spawn.turret.AddComponent<Animator> ();
		spawn.card = Scenery ("Card", "Card", true, 2f, 6f);
		spawn.coin = Scenery ("Coin", "Coin", true, 2f, 6f);
		// Made without a collider, so a car takes no contacts.
		spawn.car = Thing ("Car", "Untagged", true, false);
		spawn.car.AddComponent<CarScript> ();
		spawn.platform = Scenery ("Platform", "Untagged", true, 2f, 6f);
		spawn.platform2 = Scenery ("Long platform", "Untagged", true, 2f, 6f);

		GameObject zone = Thing ("Zone", "Zone", false, true);
		zone.transform.position = new Vector3 (-3.5f, -5.37f, 0f);
		PointScript point = zone.AddComponent<PointScript> ();
		point.plus = Thing ("Plus", "Untagged", true, false);
		point.minus = Thing ("Minus", "Untagged", true, false);
		zone.AddComponent<ObjectScript> ();

		// Both markers are live from the start and have colliders, so "touch Point Zone" works
		// without spawning.
		Thing ("Point", "Point", false, true).transform.position = new Vector3 (1f, -5.37f, 0f);
		Thing ("Blue point", "PointBlue", false, true).transform.position = new Vector3 (3f, -5.37f, 0f);
	}

	static GameObject MainCamera () {
		GameObject camera = new GameObject ("Main Camera");
		// Camera.main looks for this tag together with a Camera component.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		return camera;
	}

	/// <summary>
	/// An object, or a prefab kept out of the scene, with a blank sprite of its name and a collider
	/// where it takes contacts.
	/// </summary>
	static GameObject Thing (string name, string tag, bool prefab, bool collider) {
		// A prefab stays out of Host.objects, so frames, tag lookups and Show skip it until
		// Instantiate makes a clone named "name(Clone)".
		GameObject o = prefab ? Host.Prefab (name) : new GameObject (name);
		o.tag = tag;
		o.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		if (collider) {
			o.AddComponent<BoxCollider2D> ();
		}
		return o;
	}

	// Scenery scrolls left at constant, or at constant2 during a ride.
	static GameObject Scenery (string name, string tag, bool prefab, float constant, float constant2) {
		// The collider is always added, so every piece of scenery takes contacts.
		GameObject o = Thing (name, tag, prefab, true);
		ParallaxScript parallax = o.AddComponent<ParallaxScript> ();
		parallax.constant = constant;
		parallax.constant2 = constant2;
		return o;
	}

	static Texture2D Art (string name) {
		return new Texture2D { name = name };
	}
}
