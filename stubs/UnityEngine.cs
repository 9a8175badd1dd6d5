// Stand-in for the Unity engine: only what the scripts and the console host use; no physics, hierarchy or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { Escape, LeftArrow, RightArrow }

	public class Object {

		internal bool destroyed;

		public static implicit operator bool (Object obj) { return obj != null && !obj.destroyed; }

		public static Object Instantiate (Object original) { return ((GameObject)original).Copy (); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			// Unlike Unity, which removes a destroyed component and destroys at the end of the
			// frame, this stub ignores anything but a GameObject and destroys it at once.
			GameObject go = obj as GameObject;
			if (!go) return;
			go.destroyed = true;
			GameObject.all.Remove (go);
			if (go.awake) go.SendMessage ("OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return GameObject.all.Where (go => go.activeSelf).SelectMany (go => go.components.Prepend<Object> (go)).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {

		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool awake, started;
		bool active = true;
		public string name;
		public string tag = "Untagged";
		public Transform transform { get; } = new Transform ();

		public GameObject (string name) { this.name = name; all.Add (this); }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		// The first activation wakes the object, as Unity does.
		public void SetActive (bool value) {
			active = value;
			if (value) Wake ();
		}

		public void SendMessage (string methodName, params object[] args) {
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour> ()) {
				MethodInfo method = m.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m && method != null) method.Invoke (m, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal void Wake () {
			if (awake) return;
			awake = true;
			SendMessage ("Awake");
		}

		internal GameObject Copy () {
			// The copy is always active and woken, even from an inactive prefab, while Unity's
			// clone keeps the original's active state; component fields are copied shallowly
			// without Unity's reference remapping.
			GameObject copy = new GameObject (name + "(Clone)") { tag = tag };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components) {
				Component k = c.Clone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			copy.Wake ();
			return copy;
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return FindObjectsOfType<GameObject> ().Where (go => go.tag == tag).ToArray ();
		}

		public override string ToString () { return name; }
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component Clone () { return (Component)MemberwiseClone (); }

		public override string ToString () { return gameObject.name; }
	}

	public class MonoBehaviour : Component {

		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine { owner = this, body = routine };
			// Any yielded value other than WaitForSeconds waits one frame here, while Unity waits
			// for a yielded IEnumerator to finish.
			if (r.Step ()) Engine.routines.Add (r);
		}
	}

	class Routine {

		public MonoBehaviour owner;
		public IEnumerator body;
		public float wait;

		public bool Step () {
			if (!body.MoveNext ()) return false;
			WaitForSeconds w = body.Current as WaitForSeconds;
			wait = w == null ? 0 : w.seconds;
			return true;
		}
	}

	// Runs one frame for the host: Start for the objects not yet started, then Update, then the coroutines.
	public static class Engine {

		internal static List<Routine> routines = new List<Routine> ();

		public static void Frame (float deltaTime, params KeyCode[] keys) {
			Time.deltaTime = deltaTime;
			Input.keys = keys;
			Routine[] waiting = routines.ToArray ();
			GameObject[] shown = Object.FindObjectsOfType<GameObject> ();
			foreach (GameObject go in shown) {
				if (go && go.activeSelf && !go.started) {
					go.started = true;
					go.SendMessage ("Start");
				}
			}
			foreach (GameObject go in shown) {
				if (go && go.activeSelf && go.started) go.SendMessage ("Update");
			}
			foreach (Routine r in waiting) {
				if (!r.owner || ((r.wait -= deltaTime) <= 0 && !r.Step ())) routines.Remove (r);
			}
			Input.keys = new KeyCode[0];
		}
	}

	public class WaitForSeconds {

		public float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// A key pressed by the host is down, and held, for one frame.
	public static class Input {

		internal static KeyCode[] keys = new KeyCode[0];

		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		/// <summary>
		/// A key here is held only during its one frame, while Unity's GetKey stays true every
		/// frame it is held.
		/// </summary>
		public static bool GetKey (KeyCode key) { return GetKeyDown (key); }
	}

	public static class Time {

		public static float deltaTime { get; internal set; }
	}

	public static class Mathf {

		public static float Round (float f) { return (float)Math.Round (f); }
	}

	public static class PlayerPrefs {

		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		/// <summary>
		/// Values live only in memory here and are not saved to disk as in Unity.
		/// </summary>
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application {

		static List<(string name, Action build)> levels = new List<(string, Action)> ();

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }

		// The host adds the scenes in build order, each with the code that builds it (null: an empty scene).
		public static void AddLevel (string name, Action build) { levels.Add ((name, build)); }

		public static void LoadLevel (int index) { LoadLevel (levels[index].name); }

		public static void LoadLevel (string name) {
			foreach (GameObject go in GameObject.all.ToArray ()) Object.Destroy (go);
			Engine.routines.Clear ();
			loadedLevel = levels.FindIndex (l => l.name == name);
			loadedLevelName = name;
			if (loadedLevel >= 0 && levels[loadedLevel].build != null) levels[loadedLevel].build ();
			foreach (GameObject go in Object.FindObjectsOfType<GameObject> ()) go.Wake ();
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion { }

	public struct Color {

		string name;

		Color (string name) { this.name = name; }

		public static Color white { get { return new Color ("white"); } }
		public static Color red { get { return new Color ("red"); } }
		public static Color green { get { return new Color ("green"); } }
		public static Color blue { get { return new Color ("blue"); } }
		public static Color yellow { get { return new Color ("yellow"); } }

		public override string ToString () { return name; }
	}

	public class Transform {

		public Vector3 position;
		public Quaternion rotation;
	}

	public class Material {

		public Color color = Color.white;

		public override string ToString () { return color.ToString (); }
	}

	public class Renderer : Component {

		public Material material = new Material ();
	}

	public class Collider : Component { }

	public class Collision {

		public GameObject gameObject;
	}

	public class Animator : Component {

		public string trigger;

		public void SetTrigger (string name) { trigger = name; }
	}
}

namespace UnityEngine.UI {

	public class Text : Component {

		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component {

		public bool enabled = true;
	}
}
