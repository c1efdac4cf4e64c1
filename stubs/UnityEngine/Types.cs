// Stand-in for the Unity 4 engine's value types, components and static services that the game's
// scripts call. Clips, sounds and textures are blank placeholders; the speaker is a printed line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator * (Vector3 v, float d) { return new Vector3 (v.x * d, v.y * d, v.z * d); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	/// <summary>Kept as Euler angles in degrees.</summary>
	public struct Quaternion
	{
		public float x, y, z;

		public Quaternion (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0); } }

		public static Quaternion Euler (float x, float y, float z) { return new Quaternion (x, y, z); }
	}

	public static class Mathf
	{
		public static float Min (float a, float b) { return Math.Min (a, b); }

		public static int Min (int a, int b) { return Math.Min (a, b); }

		public static float Max (float a, float b) { return Math.Max (a, b); }

		public static float Abs (float f) { return Math.Abs (f); }

		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int seed { set { random = new System.Random (value); } }

		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }
	}

	public static class Time
	{
		public static float time { get; internal set; }

		/// <summary>
		/// This stub takes every frame as exactly 1/60 s, unlike Unity, which gives the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print ("log " + message); }
	}

	public static class Input
	{
		static bool down, up;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// Only button 0 ever reports a press in this stub; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return down && button == 0; }

		public static bool GetMouseButtonUp (int button) { return up && button == 0; }

		/// <summary>Host side: the finger goes down at a screen point, for the next frame.</summary>
		public static void Press (float x, float y)
		{
			down = true;
			mousePosition = new Vector3 (x, y, 0);
		}

		/// <summary>Host side: the finger comes up at a screen point, for the next frame.</summary>
		public static void Release (float x, float y)
		{
			up = true;
			mousePosition = new Vector3 (x, y, 0);
		}

		internal static void Clear () { down = up = false; }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		public static SystemLanguage systemLanguage {
			get {
				return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
	}

	/// <summary>Kept in a file (PLAYERPREFS, else PlayerPrefs.txt) so that it lasts between starts.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string> ();

		static string Path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		internal static void Load ()
		{
			prefs.Clear ();
			if (File.Exists (Path)) {
				foreach (string line in File.ReadAllLines (Path)) {
					string[] pair = line.Split ('\t');
					prefs [pair [0]] = pair [1];
				}
			}
		}

		public static string GetString (string key)
		{
			string value;
			return prefs.TryGetValue (key, out value) ? value : string.Empty;
		}

		public static int GetInt (string key)
		{
			int value;
			return int.TryParse (GetString (key), out value) ? value : 0;
		}

		public static float GetFloat (string key)
		{
			float value;
			return float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
			// This stub rewrites the whole file on every set, while Unity writes to disk only on
			// Save or when the player quits.
			File.WriteAllLines (Path, prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }

		public static void SetFloat (string key, float value) { SetString (key, value.ToString (CultureInfo.InvariantCulture)); }
	}

	/// <summary>Assets come from the host; an asset is not in the scene until instantiated.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path)
		{
			Object asset;
			if (!assets.TryGetValue (path, out asset)) {
				asset = assets [path] = Engine.MakeAsset (path);
			}
			return asset;
		}
	}

	public class AnimationState
	{
		public float time;
		public float length = 1f;
		public float speed = 1f;
	}

	/// <summary>Every clip is a blank placeholder 1 s long; only the playing clip's time runs.</summary>
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public string playing;

		public AnimationState this [string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue (name, out state)) {
					state = states [name] = new AnimationState ();
				}
				return state;
			}
		}

		public void Play (string name) { playing = name; }

		public void CrossFade (string name) { Play (name); }

		/// <summary>
		/// This stub ignores fadeLength and switches the clip at once, unlike Unity, which blends
		/// the clips over that time.
		/// </summary>
		public void CrossFade (string name, float fadeLength) { Play (name); }

		public void Stop ()
		{
			playing = null;
			foreach (AnimationState state in states.Values) {
				state.time = 0;
			}
		}

		public bool IsPlaying (string name) { return playing == name; }

		internal void Advance (float deltaTime)
		{
			if (playing != null) {
				this [playing].time += deltaTime * this [playing].speed;
			}
		}

		internal override void Copied ()
		{
			states = states.ToDictionary (s => s.Key, s => new AnimationState { length = s.Value.length, speed = s.Value.speed });
		}
	}

	/// <summary>A sphere, radius 0.5 unless set.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	/// <summary>Moves without collision.</summary>
	public class CharacterController : Collider
	{
		public void Move (Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public float startLifetime = 0.5f;
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip) { Engine.Print ("sound " + clip.name); }
	}

	public class Material
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();

		internal override void Copied () { material = new Material { renderQueue = material.renderQueue }; }
	}

	/// <summary>One world unit is 100 screen pixels, measured from the camera's position.</summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3 (p.x + position.x / 100f, p.y + position.y / 100f, p.z + position.z);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
