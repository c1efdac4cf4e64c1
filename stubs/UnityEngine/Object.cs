// Stand-in for the Unity 4 engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts call, plus what the host
// (Engine.cs) needs to play the engine's part. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static implicit operator bool (Object obj) { return obj != null && !obj.IsDestroyed (); }

		internal virtual bool IsDestroyed () { return destroyed; }

		public static Object Instantiate (Object original) { return Clone (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Clone (original, position, rotation);
		}

		static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			// An Object that is not a GameObject comes back as the same object in this stub,
			// unlike Unity, which returns a copy of it.
			if (source == null) {
				return original;
			}
			GameObject copy = source.CloneTree (null);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			copy.WakeTree ();
			return copy;
		}

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t) { Engine.ScheduleDestroy (obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.keep = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.Live ()) {
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType (c)) {
						return c;
					}
				}
			}
			return null;
		}

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool inScene;
		internal bool keep;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			inScene = !Engine.makingAsset;
			if (inScene) {
				Engine.objects.Add (this);
			}
		}

		internal bool activeInScene { get { return inScene && activeSelf && !destroyed; } }

		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			if (activeInScene && !Engine.building) {
				Engine.Wake (c);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value && inScene && !Engine.building) {
				components.ForEach (Engine.Wake);
			}
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					Engine.Call (c, methodName, value);
				}
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.Live ().Find (go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Live ().Find (go => go.tag == tag);
		}

		// Copies this object, its components (field values kept) and its children.
		internal GameObject CloneTree (Transform parent)
		{
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component c in components) {
				if (!(c is Transform)) {
					Component cc = (Component)c.ShallowCopy ();
					cc.Copied ();
					copy.Attach (cc);
				}
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.CloneTree (copy.transform);
			}
			return copy;
		}

		internal void WakeTree ()
		{
			if (activeInScene) {
				components.ForEach (Engine.Wake);
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.WakeTree ();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		internal override bool IsDestroyed () { return destroyed || gameObject.destroyed; }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }

		public void SendMessage (string methodName, object value) { gameObject.SendMessage (methodName, value); }

		// Called on a copy made by Instantiate, before it joins its object.
		internal virtual void Copied () { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void Copied () { awoken = started = false; }

		public void Invoke (string methodName, float time) { Engine.ScheduleInvoke (this, methodName, time); }

		public void CancelInvoke () { Engine.CancelInvokes (this); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		/// <summary>
		/// Only direct children whose name matches exactly are found in this stub, unlike Unity,
		/// which also follows paths such as a/b through the hierarchy.
		/// </summary>
		public Transform Find (string name) { return children.Find (t => t.name == name); }

		public Transform FindChild (string name) { return Find (name); }

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			// This stub adds the angles to the stored Euler angles, unlike Unity, which composes
			// the turn with the current rotation in local space.
			rotation = new Quaternion (rotation.x + xAngle, rotation.y + yAngle, rotation.z + zAngle);
		}
	}
}
