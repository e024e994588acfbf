// Stand-in for the Unity engine (UnityEngine, Unity 4 API shapes): only the members that the game's
// scripts call, so that they build and run without Unity. Host does the player's part: it runs
// frames and delivers presses and releases. No rendering, physics or real sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void DontDestroyOnLoad (Object target) { ((GameObject) target).kept = true; }
		/// <summary>
		/// Removes the object at once, unlike Unity, which destroys it at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy (Object obj) { Host.objects.Remove ((GameObject) obj); }
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal bool kept;
		bool active = true;
		List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public void SetActive (bool value) { active = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		internal List<Component> GetComponents () { return components.ToList (); }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) { return Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Host.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Host.Step (this, routine); }
		public void Invoke (string methodName, float time) { StartCoroutine (Later (methodName, time)); }

		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Host.Send (this, methodName);
		}
	}

	public class Transform : Component {
		Transform mParent;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return mParent; }
			set {
				if (mParent != null) mParent.children.Remove (this);
				mParent = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Transform GetChild (int index) { return children [index]; }
	}

	public class TextMesh : Component { public string text; }
	public class Sprite : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class BoxCollider : Behaviour { }
	public class TrailRenderer : Behaviour { }

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AnimationClip : Object { public float length; }
	public class AnimationState { public float length; }

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;
		float playedAt;

		public AnimationState this [string name] { get { return states [name]; } }
		public void AddClip (AnimationClip clip, string newName) { states [newName] = new AnimationState { length = clip.length }; }
		public void Play (string name) { playing = name; playedAt = Time.time; }
		public bool IsPlaying (string name) { return name == playing && Time.time < playedAt + states [name].length; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them on disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { int value; ints.TryGetValue (key, out value); return value; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Resources {
		// Finds a file in the build's Resources folder by name, ignoring case as Unity does.
		public static Object Load (string path, Type systemTypeInstance) {
			// The type asked for is ignored and the result is always a Sprite, unlike Unity, which
			// loads an asset of that type.
			string file = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"))
				.FirstOrDefault (f => string.Equals (Path.GetFileNameWithoutExtension (f), path, StringComparison.OrdinalIgnoreCase));
			return file == null ? null : new Sprite { name = Path.GetFileNameWithoutExtension (file) };
		}
	}

	public static class Application {
		public static string bundleIdentifier = "com.example.game";
		public static string loadedLevelName { get; private set; }
		/// <summary>
		/// The index follows the order in which names were first loaded, unlike Unity, which
		/// numbers scenes by the build settings.
		/// </summary>
		public static int loadedLevel { get { return Host.levels.IndexOf (loadedLevelName); } }

		public static void OpenURL (string url) { Host.openedURL = url; }
		public static void LoadLevel (int index) { LoadLevel (Host.levels [index]); }

		// Unloads the scene's objects but those kept, then lets the host build the scene asked for.
		public static void LoadLevel (string name) {
			if (!Host.levels.Contains (name)) Host.levels.Add (name);
			loadedLevelName = name;
			Host.objects.RemoveAll (o => !o.kept);
			Debug.Log ("Loaded " + name);
			if (Host.SceneLoaded != null) Host.SceneLoaded (name);
		}
	}

	/// <summary>
	/// The player's part: the scene's objects, frames, and presses on objects with enabled colliders.
	/// </summary>
	public static class Host {
		public static Action<string> SceneLoaded;
		public static string openedURL;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<string> levels = new List<string> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Start is sent on the next Frame after a script appears or becomes active, and Awake
			// and OnEnable are never sent, unlike Unity.
			foreach (MonoBehaviour script in Scripts ().Where (s => !s.started).ToList ()) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (MonoBehaviour script in Scripts ()) Send (script, "Update");
			// A routine waits at least until the frame after the one it yielded in, and ends with its object.
			foreach (var r in routines.ToList ())
				if (r.due < Time.time && routines.Remove (r) && objects.Contains (r.owner.gameObject)) Step (r.owner, r.routine);
		}

		public static void Press (GameObject target) { Touch (target, "OnMouseDown"); }
		public static void Release (GameObject target) { Touch (target, "OnMouseUp"); }

		static void Touch (GameObject target, string message) {
			BoxCollider collider = target.GetComponent<BoxCollider> ();
			if (!target.activeInHierarchy || collider == null || !collider.enabled) return;
			foreach (MonoBehaviour script in target.GetComponents ().OfType<MonoBehaviour> ()) Send (script, message);
		}

		static List<MonoBehaviour> Scripts () {
			return objects.Where (o => o.activeInHierarchy)
				.SelectMany (o => o.GetComponents ().OfType<MonoBehaviour> ()).Where (s => s.enabled).ToList ();
		}

		internal static void Send (MonoBehaviour script, string method) {
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null && objects.Contains (script.gameObject)) info.Invoke (script, null);
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (!routine.MoveNext ()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add ((owner, routine, Time.time + (wait == null ? 0f : wait.seconds)));
		}
	}
}
