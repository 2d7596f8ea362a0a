// Stand-in for the Unity engine: time, saved settings, level loading, and the host that runs the
// scenes' frames and contacts in place of the engine's player loop and physics.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1f;

		// One frame at 60 per second, scaled.
		public static float deltaTime {
			get { return 1f / 60f * timeScale; }
		}
	}

	/// <summary>
	/// Key=value lines in the file at Host.prefs, written on each Set.
	/// </summary>
	public static class PlayerPrefs {
		public static int GetInt (string key, int defaultValue) {
			string value;
			return Read ().TryGetValue (key, out value) ? int.Parse (value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue) {
			string value;
			return Read ().TryGetValue (key, out value) ? float.Parse (value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Write (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static void SetFloat (string key, float value) {
			Write (key, value.ToString (CultureInfo.InvariantCulture));
		}

		static Dictionary<string, string> Read () {
			Dictionary<string, string> values = new Dictionary<string, string> ();
			if (File.Exists (Host.prefs)) {
				foreach (string line in File.ReadAllLines (Host.prefs)) {
					int split = line.IndexOf ('=');
					if (split > 0) {
						values[line.Substring (0, split)] = line.Substring (split + 1);
					}
				}
			}
			return values;
		}

		static void Write (string key, string value) {
			Dictionary<string, string> values = Read ();
			values[key] = value;
			File.WriteAllLines (Host.prefs, values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application {
		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) {
			Host.level = index;
		}

		public static void Quit () {
			Host.quit = true;
		}
	}

	/// <summary>
	/// The host in place of the engine: builds scenes by index, runs frames (Start, Update, OnGUI for
	/// enabled behaviours in the order their objects were made, then destroys and a pending level
	/// load), presses the mouse for a frame and delivers contacts. Script exceptions are not caught.
	/// </summary>
	public static class Host {
		public static string prefs = "prefs.txt";
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly List<string> drawn = new List<string> ();
		static System.Action[] scenes;
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static int level = -1;
		internal static bool pressed;
		internal static bool taken;

		/// <summary>
		/// Forgets every object and loads scene 0 of the given builders.
		/// </summary>
		public static void Begin (params System.Action[] builders) {
			scenes = builders;
			objects.Clear ();
			doomed.Clear ();
			drawn.Clear ();
			level = -1;
			quit = false;
			Time.timeScale = 1f;
			scenes[0] ();
		}

		/// <summary>
		/// An object kept out of the scene until Instantiate clones it.
		/// </summary>
		public static GameObject Prefab (string name) {
			return new GameObject (name, false);
		}

		public static void Frame () {
			List<GameObject> live = new List<GameObject> (objects);
			foreach (MonoBehaviour behaviour in Behaviours (live)) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send (behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours (live)) {
				Send (behaviour, "Update", null);
			}
			drawn.Clear ();
			foreach (MonoBehaviour behaviour in Behaviours (live)) {
				Send (behaviour, "OnGUI", null);
			}
			EndOfFrame ();
		}

		/// <summary>
		/// Runs one frame with the mouse pressed at x, y (pixels, top-left origin).
		/// </summary>
		public static void Click (float x, float y) {
			Event.current.mousePosition = new Vector2 (x, y);
			pressed = true;
			taken = false;
			try {
				Frame ();
			} finally {
				pressed = false;
			}
		}

		/// <summary>
		/// Sends OnTriggerEnter2D, OnTriggerExit2D or OnCollisionEnter2D to both objects, each with
		/// the other's collider, when both have an enabled collider.
		/// </summary>
		public static bool Contact (string message, GameObject a, GameObject b) {
			Collider2D first = a.GetComponent<Collider2D> ();
			Collider2D second = b.GetComponent<Collider2D> ();
			if (first == null || second == null || !first.enabled || !second.enabled) {
				return false;
			}
			foreach (Component part in a.parts.ToArray ()) {
				Send (part, message, second);
			}
			foreach (Component part in b.parts.ToArray ()) {
				Send (part, message, first);
			}
			EndOfFrame ();
			return true;
		}

		internal static void Send (Component part, string message, object argument) {
			MethodInfo method = part is MonoBehaviour ? part.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (method != null) {
				object[] arguments = method.GetParameters ().Length == 0 ? null : new object[] { argument };
				method.Invoke (part, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours (List<GameObject> live) {
			foreach (GameObject o in live) {
				foreach (Component part in o.parts.ToArray ()) {
					if (part is MonoBehaviour behaviour && behaviour.enabled) {
						yield return behaviour;
					}
				}
			}
		}

		static void EndOfFrame () {
			foreach (GameObject o in doomed) {
				objects.Remove (o);
			}
			doomed.Clear ();
			if (level >= 0) {
				int index = level;
				level = -1;
				objects.RemoveAll (o => !o.kept);
				scenes[index] ();
			}
		}
	}
}
