// Stand-in for the Unity engine: objects, components and their scene, only as far as src/ uses them.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Clones the object and its components into the scene; the clone gets Awake now and Start
		/// before its first Update.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject (original.name + "(Clone)", false);
			clone.tag = original.tag;
			// The clone has its own Transform, placed below; the other parts are copied.
			foreach (Component part in original.parts.GetRange (1, original.parts.Count - 1)) {
				Component copy = part.Copy ();
				copy.gameObject = clone;
				clone.parts.Add (copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.objects.Add (clone);
			foreach (Component part in clone.parts.ToArray ()) {
				Host.Send (part, "Awake", null);
			}
			return clone;
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy (GameObject obj) {
			Host.doomed.Add (obj);
		}

		public static void DontDestroyOnLoad (GameObject target) {
			target.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> parts = new List<Component> ();
		internal bool kept;

		public GameObject (string name) : this (name, true) {
		}

		/// <summary>
		/// A prefab (not live) is kept out of the scene until Instantiate clones it.
		/// </summary>
		internal GameObject (string name, bool live) {
			this.name = name;
			if (live) {
				Host.objects.Add (this);
			}
			AddComponent<Transform> ();
		}

		public Transform transform {
			get { return (Transform) parts[0]; }
		}

		public T GetComponent<T> () {
			foreach (Component part in parts) {
				if (part is T found) {
					return found;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new () {
			T part = new T ();
			part.gameObject = this;
			parts.Add (part);
			if (Host.objects.Contains (this)) {
				Host.Send (part, "Awake", null);
			}
			return part;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.objects.Find (o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.FindAll (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Copy () {
			return (Component) MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component Copy () {
			MonoBehaviour copy = (MonoBehaviour) base.Copy ();
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public void Translate (Vector3 translation) {
			position = new Vector3 (position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}
}
