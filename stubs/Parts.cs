// Stand-in for the Unity engine: the components and assets that src/ uses. Art and sound are blank
// and only named; nothing is drawn, played or moved by physics.
namespace UnityEngine {
	public class Camera : Behaviour {
		// The live object tagged MainCamera that has a Camera.
		public static Camera main {
			get {
				foreach (GameObject o in Host.objects) {
					if (o.tag == "MainCamera" && o.GetComponent<Camera> () != null) {
						return o.GetComponent<Camera> ();
					}
				}
				return null;
			}
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Texture2D : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public float pitch = 1f;
		public AudioClip played;

		public void PlayOneShot (AudioClip clip) {
			played = clip;
		}
	}

	public class Animator : Behaviour {
		public string state;

		public void Play (string stateName) {
			state = stateName;
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 force;

		public void AddForce (Vector2 force) {
			this.force = force;
		}
	}
}
