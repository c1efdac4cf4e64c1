// Stand-in for the Unity 4 engine's player loop, on the host's side (not engine API): the host
// builds scenes and assets through it and steps it one frame at a time. It sends the engine's
// messages (Awake, Start, Update, LateUpdate, OnTriggerEnter, SendMessage, Invoke) to private
// methods and to methods declared on base classes, as the engine does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static bool building, makingAsset;
		static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static readonly List<(Object target, float time)> destroys = new List<(Object, float)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static string pendingLevel;

		/// <summary>Where the engine prints sounds, scene loads and Debug.Log lines.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>The host's scene builder: builds the named scene's objects.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>The host's asset maker: the asset at a Resources path.</summary>
		public static Func<string, Object> AssetMaker;

		public static void Print (string line) { Out.WriteLine (line); }

		/// <summary>The scene's objects that are not destroyed.</summary>
		public static List<GameObject> Live () { return objects.FindAll (go => !go.destroyed && go.activeSelf); }

		/// <summary>Forgets every object, pending call and input: a new start of the player.</summary>
		public static void Reset ()
		{
			objects.ForEach (go => go.destroyed = true);
			objects.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			touching.Clear ();
			pendingLevel = null;
			Resources.assets.Clear ();
			Input.Clear ();
			Time.time = 0;
			PlayerPrefs.Load ();
		}

		/// <summary>Builds a scene: public fields are wired first, then every object wakes.</summary>
		public static void LoadScene (string name)
		{
			Application.loadedLevelName = name;
			building = true;
			try {
				SceneBuilder (name);
			} finally {
				building = false;
			}
			Print ("scene " + name);
			foreach (GameObject go in objects.ToArray ()) {
				if (go.activeInScene) {
					go.components.ForEach (Wake);
				}
			}
		}

		internal static Object MakeAsset (string path)
		{
			makingAsset = true;
			try {
				return AssetMaker (path);
			} finally {
				makingAsset = false;
			}
		}

		/// <summary>One frame, at Time.deltaTime.</summary>
		public static void Step ()
		{
			Time.time += Time.deltaTime;
			StartScripts ();
			foreach (string message in new[] { "Update", "LateUpdate" }) {
				foreach (MonoBehaviour mb in Scripts ()) {
					if (mb.started && !mb.IsDestroyed ()) {
						Call (mb, message, null);
					}
				}
			}
			foreach (var due in invokes.FindAll (i => i.time <= Time.time)) {
				invokes.Remove (due);
				if (!due.target.IsDestroyed ()) {
					Call (due.target, due.method, null);
				}
			}
			Triggers ();
			foreach (GameObject go in Live ()) {
				go.GetComponent<Animation> ()?.Advance (Time.deltaTime);
			}
			foreach (var due in destroys.FindAll (d => d.time <= Time.time)) {
				destroys.Remove (due);
				DestroyNow (due.target);
			}
			Input.Clear ();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray ()) {
					if (!go.keep && (go.transform.parent == null || !go.transform.parent.gameObject.keep)) {
						DestroyNow (go);
					}
				}
				LoadScene (level);
			}
		}

		/// <summary>Start for the scripts not yet started, as the frame does before its Update.</summary>
		public static void StartScripts ()
		{
			foreach (MonoBehaviour mb in Scripts ()) {
				if (!mb.started && mb.awoken) {
					mb.started = true;
					Call (mb, "Start", null);
				}
			}
		}

		static List<MonoBehaviour> Scripts ()
		{
			return Live ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).Where (mb => mb.enabled).ToList ();
		}

		// OnTriggerEnter to both objects when two colliders begin to overlap.
		static void Triggers ()
		{
			List<Collider> colliders = Live ().SelectMany (go => go.components.OfType<Collider> ()).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							Touch (a, b);
							Touch (b, a);
						}
					}
				}
			}
			touching = now;
		}

		static void Touch (Collider self, Collider other)
		{
			if (!self.IsDestroyed () && !other.IsDestroyed ()) {
				self.gameObject.SendMessage ("OnTriggerEnter", other);
			}
		}

		internal static void Wake (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken) {
				mb.awoken = true;
				Call (mb, "Awake", null);
			}
		}

		internal static void Call (Component target, string name, object value)
		{
			MethodInfo method = Method (target.GetType (), name);
			if (method != null) {
				object[] args = method.GetParameters ().Length == 0 ? null : new[] { value };
				method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		static MethodInfo Method (Type type, string name)
		{
			MethodInfo found;
			if (!methods.TryGetValue ((type, name), out found)) {
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				}
				methods [(type, name)] = found;
			}
			return found;
		}

		internal static void ScheduleInvoke (MonoBehaviour target, string method, float delay)
		{
			invokes.Add ((target, method, Time.time + delay));
		}

		internal static void CancelInvokes (MonoBehaviour target) { invokes.RemoveAll (i => i.target == target); }

		internal static void ScheduleDestroy (Object target, float delay)
		{
			if (target != null) {
				destroys.Add ((target, Time.time + delay));
			}
		}

		static void DestroyNow (Object target)
		{
			GameObject go = target as GameObject;
			if (go == null) {
				Component c = (Component)target;
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			go.destroyed = true;
			objects.Remove (go);
			go.transform.parent = null;
			foreach (Transform child in go.transform.children.ToArray ()) {
				DestroyNow (child.gameObject);
			}
		}
	}
}
