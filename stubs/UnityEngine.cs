// Stand-in for the Unity engine: only the members that src/ and example/ call. Engine does the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class Space : Attribute { public Space (float height) { } }

	public class Object { public string name; }

	public class GameObject : Object
	{
		public static List<GameObject> all = new ();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour> ();
		private List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			// New objects get a RectTransform here, whereas Unity gives a plain Transform to an
			// object made with new GameObject.
			transform = AddComponent<RectTransform> ();
			all.Add (this);
		}

		public static GameObject Find (string name) => all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		// Once the scene has started, OnEnable / OnDisable run where the hierarchy's state changes.
		public void SetActive (bool b)
		{
			List<GameObject> tree = Tree ().ToList ();
			List<GameObject> was = tree.Where (g => g.activeInHierarchy).ToList ();
			activeSelf = b;
			// Objects activated after the start get only OnEnable here. In Unity an object's first
			// activation also runs Awake, and runs Start before its next frame.
			foreach (GameObject g in tree.Where (g => Engine.started && was.Contains (g) != g.activeInHierarchy)) {
				if (!b) {
					Engine.Stop (g);
				}
				foreach (MonoBehaviour m in g.Behaviours) {
					m.Call (b ? "OnEnable" : "OnDisable");
				}
			}
		}

		private IEnumerable<GameObject> Tree () => transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new ();
		public Transform GetChild (int i) => children [i];

		/// <summary>
		/// The old parent keeps this child in its list here, unlike Unity, where reparenting
		/// removes it.
		/// </summary>
		public void SetParent (Transform p)
		{
			parent = p;
			p.children.Add (this);
		}
	}

	public class RectTransform : Transform { public Vector3 localScale = new (1, 1, 1); }

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
	}

	// What Unity does when it starts a scene and runs its frames.
	public static class Engine
	{
		private const float frame = 0.01f;
		internal static bool started;
		private static List<(Component owner, IEnumerator steps, float due)> routines = new ();

		public static void Start ()
		{
			List<MonoBehaviour> live = GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.Behaviours).ToList ();
			foreach (string step in new[] { "Awake", "OnEnable", "Start" }) {
				live.ForEach (m => m.Call (step));
			}
			started = true;
		}

		// The scene's objects turn inactive, so their OnDisable runs, and are gone.
		public static void Unload ()
		{
			GameObject.all.Where (g => g.transform.parent == null).ToList ().ForEach (g => g.SetActive (false));
			GameObject.all.Clear ();
			routines.Clear ();
			started = false;
		}

		public static void Wait (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / frame); i++) {
				Time.time += frame;
				// A routine that an earlier one stopped is passed over.
				foreach (var r in routines.Where (r => r.due <= Time.time + frame / 10).ToList ().Where (routines.Contains)) {
					Step (r);
				}
			}
		}

		public static void Run (Component owner, IEnumerator steps) => Step ((owner, steps, 0));
		internal static void Stop (GameObject g) => routines.RemoveAll (r => r.owner.gameObject == g);

		// Runs to the next yield: null waits a frame, WaitForSeconds its time.
		private static void Step ((Component owner, IEnumerator steps, float due) r)
		{
			routines.Remove (r);
			if (r.steps.MoveNext ()) {
				routines.Add ((r.owner, r.steps, Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : frame)));
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		/// <summary>
		/// Time.time here ignores timeScale; in Unity it stops advancing while timeScale is 0.
		/// </summary>
		public static float time;
		public static float timeScale = 1;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
		public static Color Lerp (Color p, Color q, float t) => new (p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
	}

	public static class Mathf { public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max); }

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new ();
		public static int GetInt (string key, int default_value = 0) => ints.GetValueOrDefault (key, default_value);
		public static void SetInt (string key, int value) => ints [key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		public static void OpenURL (string url) => Console.WriteLine ("URL opened: " + url);
	}

	public static class AudioListener { public static float volume = 1; }

	public class AudioClip : Object { }

	public class Texture2D : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip, float volume) => Console.WriteLine ("Sound played: " + clip.name + " at " + volume);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color; }

	public class Text : Graphic { public string text = ""; }

	public class RawImage : Graphic { }

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			internal Action listeners = delegate { };
			public void AddListener (Action call) => listeners += call;
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ();

		// A finger's click: a hidden or non-interactable button takes none.
		public void Click ()
		{
			if (interactable && gameObject.activeInHierarchy) {
				onClick.listeners ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadSceneAsync (int index)
		{
			// Unloads and reports at once here, whereas Unity's LoadSceneAsync loads over later
			// frames.
			Engine.Unload ();
			Console.WriteLine ("Scene loaded: " + index);
		}
	}
}

namespace UnityEngine.Android
{
	// The device: a request for a permission is granted.
	public static class Permission
	{
		public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";
		public static HashSet<string> granted = new ();
		public static bool HasUserAuthorizedPermission (string permission) => granted.Contains (permission);

		/// <summary>
		/// Granted at once here, whereas Unity's request returns before the user answers.
		/// </summary>
		public static void RequestUserPermission (string permission)
		{
			Console.WriteLine ("Permission asked: " + permission);
			granted.Add (permission);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string name, IDictionary<string, object> data) => Console.WriteLine ("Analytics event: " + name + " " + string.Join (", ", data.Select (d => d.Key + "=" + d.Value)));
	}
}
