// A stand-in for the Unity engine, not Unity's code: only the members that src/ calls, and the host's part (scenes, prefabs, frames).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		public static GameObject Instantiate (GameObject original) {
			// The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)".
			GameObject copy = new GameObject (original.name);
			copy.components.Clear ();
			foreach (Component c in original.components) {
				copy.Join ((Component) c.MemberwiseClone ());
			}
			return copy;
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			// Every object gets a RectTransform here, whereas a new GameObject in Unity starts
			// with a plain Transform.
			Join (new RectTransform ());
		}

		public Transform transform { get { return GetComponent<Transform> (); } }

		public T AddComponent<T> () where T : Component, new() {
			return Join (new T ());
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		internal T Join<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour) {
				Application.running.Add (c as MonoBehaviour);
			}
			return c;
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {

		internal bool begun;

		internal void Call (string method) {
			// A behaviour without a Start or Update method makes this call throw, whereas Unity
			// simply skips the missing message.
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null);
		}
	}

	public class Transform : Component {

		public Vector3 localScale = Vector3.one;
		public Transform parent;

		public void SetParent (Transform p) {
			parent = p;
		}
	}

	public class RectTransform : Transform {

		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Camera : Component {

		public static Camera main;
		public Color backgroundColor;

		public Camera () {
			// Camera.main is simply the last Camera constructed, unlike Unity, which returns the
			// enabled camera tagged MainCamera.
			main = this;
		}
	}

	public class Canvas : Component {
	}

	public class CanvasGroup : Component {

		public float alpha = 1;
	}

	// The sound device: a line on standard output that names the note.
	public class AudioSource : Component {

		public void Play () {
			Console.WriteLine (gameObject.name);
		}
	}

	public struct Vector2 {

		public float x, y;

		public static readonly Vector2 up = new Vector2 (0, 1);

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator * (Vector2 a, float d) {
			return new Vector2 (a.x * d, a.y * d);
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			float d = Distance (current, target);
			if (d <= maxDistanceDelta) {
				return target;
			}
			return new Vector2 (current.x + (target.x - current.x) / d * maxDistanceDelta, current.y + (target.y - current.y) / d * maxDistanceDelta);
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public static readonly Vector3 one = new Vector3 (1, 1, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {

		public float r, g, b;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf {

		public static float Max (float a, float b) {
			return Math.Max (a, b);
		}

		public static float Min (float a, float b) {
			return Math.Min (a, b);
		}
	}

	public static class Random {

		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}

	public static class Time {

		public static float deltaTime;
	}

	public static class Input {

		internal static string[] pressed = new string[0];

		public static bool GetKeyDown (string key) {
			return pressed.Contains (key);
		}
	}

	// The console: to standard error, a message only when it differs from the one before.
	public static class Debug {

		static string last;

		public static void Log (object message) {
			string s = "" + message;
			if (s != last) {
				Console.Error.WriteLine (s);
			}
			last = s;
		}
	}

	public static class Resources {

		// Host side: each prefab by path, built before the first LoadLevel, which drops it from the running scene.
		public static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();

		public static T Load<T> (string path) where T : Object {
			// An unknown path throws KeyNotFoundException here, whereas Unity's Resources.Load
			// returns null.
			return (T) prefabs[path];
		}
	}

	public static class Application {

		// Host side: the behaviours of the running scene, and each scene's builder by name.
		public static List<MonoBehaviour> running = new List<MonoBehaviour> ();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();

		public static void LoadLevel (string name) {
			running = new List<MonoBehaviour> ();
			levels[name] ();
		}

		// Host side: one frame with these keys pressed.
		public static void Step (params string[] keys) {
			Input.pressed = keys;
			for (int i = 0; i < running.Count; i++) {
				if (!running[i].begun) {
					running[i].begun = true;
					running[i].Call ("Start");
				}
			}
			foreach (MonoBehaviour b in running.ToArray ()) {
				if (b.begun) {
					b.Call ("Update");
				}
			}
			Input.pressed = new string[0];
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {

		public Color color = new Color (1, 1, 1);
	}

	public class Button : Component {

		public Image image { get { return GetComponent<Image> (); } }
	}

	// The renderer: each new text, when it differs from the one shown, to standard output.
	public class Text : Component {

		string shown = "";

		public string text {
			get { return shown; }
			set {
				if (value != shown) {
					Console.WriteLine (value);
				}
				shown = value;
			}
		}
	}
}
