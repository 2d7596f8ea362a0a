// Stand-in for the Unity engine: immediate-mode GUI, mouse and screen. Nothing is drawn: each call
// is recorded for the host, and in the frame of a click the first button or slider under the press
// takes it.
using System.Globalization;

namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin;

		public static void Label (Rect position, string text) {
			Record ("Label", "\"" + text + "\"", position);
		}

		public static void Box (Rect position, string text) {
			Record ("Box", "\"" + text + "\"", position);
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			Record ("Texture", "[" + image.name + "]", position);
		}

		public static bool Button (Rect position, string text) {
			Record ("Button", "\"" + text + "\"", position);
			return Takes (position);
		}

		public static bool Button (Rect position, Texture2D image) {
			Record ("Button", "[" + image.name + "]", position);
			return Takes (position);
		}

		// A press answers with the value under it: leftValue at the left edge, rightValue at the right.
		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			Record ("Slider", Number (value), position);
			if (Takes (position)) {
				return leftValue + (Event.current.mousePosition.x - position.x) / position.width * (rightValue - leftValue);
			}
			return value;
		}

		static bool Takes (Rect position) {
			if (!Host.pressed || Host.taken || !position.Contains (Event.current.mousePosition)) {
				return false;
			}
			Host.taken = true;
			return true;
		}

		static void Record (string kind, string what, Rect r) {
			Host.drawn.Add (kind + " " + what + " at " + Number (r.x) + "," + Number (r.y) + " size " + Number (r.width) + "x" + Number (r.height));
		}

		static string Number (float f) {
			return f.ToString ("0.##", CultureInfo.InvariantCulture);
		}
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle ();
		public GUIStyle button = new GUIStyle ();
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
	}

	public enum TextAnchor {
		UpperLeft,
		UpperCenter
	}

	public class Event {
		public static readonly Event current = new Event ();
		public Vector2 mousePosition;
	}

	public static class Input {
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Host.pressed;
		}
	}

	public static class Screen {
		public const int width = 1280;
		public const int height = 720;
	}
}
