using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's own scenes through its commands, as a player does, and reads what the
/// scripts computed.
/// </summary>
static class Play {
	// Where the controls are drawn on the 1280 x 720 screen.
	public const string StartButton = "click 1157 352", StoreButton = "click 1157 446", SettingsButton = "click 1157 540", QuitButton = "click 1157 633";
	public const string Plus = "click 72 648", Minus = "click 1208 648", Pause = "click 1220 50", Tap = "click 640 300";
	public const string Continue = "click 640 360", PauseToMenu = "click 640 460", TryAgain = "click 640 360", LoseToMenu = "click 640 468";
	public const string Buy = "click 1090 500";

	static string prefs;

	/// <summary>
	/// Starts the game with these saved lines; with run, Start is pressed and the run has one frame.
	/// </summary>
	public static void Begin (string saved = "", bool run = false) {
		prefs = Path.GetTempFileName ();
		File.WriteAllText (prefs, saved);
		Program.Start (prefs);
		if (run) {
			Do (StartButton, "frames 1");
		}
	}

	public static void Do (params string[] lines) {
		foreach (string line in lines) {
			Program.Do (line, TextWriter.Null);
		}
	}

	// Runs frames until the condition holds, at most the given number.
	public static void Until (System.Func<bool> condition, int most = 3000) {
		for (int i = 0; i < most && !condition (); i++) {
			Host.Frame ();
		}
		Assert.True (condition ());
	}

	public static string Saved {
		get { return File.ReadAllText (prefs); }
	}

	public static bool Drew (string text) {
		return Host.drawn.Exists (call => call.Contains (text));
	}

	public static GameObject Named (string name) {
		return Host.objects.Find (o => o.name == name);
	}

	public static T Tagged<T> (string tag) {
		return GameObject.FindGameObjectWithTag (tag).GetComponent<T> ();
	}

	// The wall, turret or platform of the run's first wave.
	public static GameObject Obstacle () {
		return GameObject.FindGameObjectWithTag ("Wall") ?? Named ("Turret(Clone)") ?? Named ("Platform(Clone)") ?? Named ("Long platform(Clone)");
	}

	public static MainScript Main {
		get { return Camera.main.GetComponent<MainScript> (); }
	}

	public static HeroScript Hero {
		get { return Tagged<HeroScript> ("Player"); }
	}

	public static ControllerScript Controller {
		get { return Tagged<ControllerScript> ("Controller"); }
	}

	/// <summary>
	/// Puts one of the spawner's prefabs into the run as the spawner does, at x.
	/// </summary>
	public static GameObject Spawn (System.Func<SpawnScript, GameObject> prefab, float x, float y = -4f) {
		return Object.Instantiate (prefab (Named ("Spawner").GetComponent<SpawnScript> ()), new Vector3 (x, y, 10f), new Quaternion ());
	}
}
