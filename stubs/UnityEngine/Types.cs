// Stand-in for the Unity engine (UnityEngine): values, assets, audio (the audio device logs the clip it
// plays), animator, navigation, PlayerPrefs in a plain text file, time, input and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Clamp01 (float value) { return Math.Max(0f, Math.Min(1f, value)); }
	}

	/// <summary>Missing art: a blank texture of the given size.</summary>
	public class Texture2D : Object {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		/// <summary>
		/// Every argument is ignored and the result is a bare sprite named "Sprite", whereas Unity
		/// builds the sprite from the given region of the texture.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { name = "Sprite" }; }
	}

	/// <summary>Missing sound: a blank clip known by its name.</summary>
	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// Here isPlaying stays true after Play until Stop is called, whereas in Unity it turns
		/// false once a non-looping clip has finished.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; Debug.Log("[audio] play " + (clip != null ? clip.name : "nothing")); }

		public void Stop () { if (isPlaying) Debug.Log("[audio] stop " + clip.name); isPlaying = false; }

		public void PlayOneShot (AudioClip clip) { Debug.Log("[audio] " + clip.name); }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Debug.Log("[audio] " + clip.name + " at " + position); }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>
		/// Any parameter name is stored and read back here, whereas Unity only keeps parameters
		/// that the animator controller defines and warns about other names.
		/// </summary>
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		public bool GetBool (string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public float GetFloat (string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
	}

	public class Collider : Component {}

	/// <summary>Moves its object straight toward the destination at a steady speed, stopping at stoppingDistance from it.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination { get; set; }
		public float remainingDistance { get { return (destination - transform.position).magnitude; } }
		/// <summary>The straight path is planned at once.</summary>
		public bool pathPending { get { return false; } }

		internal override void Tick () {
			float d = remainingDistance;
			if (d <= stoppingDistance) return;
			transform.position = transform.position + (destination - transform.position) * (Math.Min(speed * Time.deltaTime, d - stoppingDistance) / d);
		}
	}

	public class HideInInspector : Attribute {}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {}
	}

	/// <summary>
	/// Kept in a plain text file, one "key=value" a line, written at each Set. The environment variable
	/// PLAYERPREFS_FILE names it (default: playerprefs.txt in the working folder).
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedPath;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedPath != FilePath) {
					loadedPath = FilePath;
					values = File.Exists(loadedPath) ? File.ReadAllLines(loadedPath).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		static void Set (string key, string value) {
			Values[key] = value;
			File.WriteAllLines(loadedPath, values.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey (string key) { return Values.ContainsKey(key); }

		public static int GetInt (string key, int defaultValue = 0) {
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0f) {
			string v; float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "") {
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat (string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetString (string key, string value) { Set(key, value); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to, but not including, max.</summary>
		public static int Range (int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>A float from min to max, both included.</summary>
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { EngineHost.Log.Add(message == null ? "Null" : message.ToString()); }

		public static void LogError (object message) { EngineHost.Log.Add("ERROR: " + message); }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static readonly LocationService location = new LocationService();

		public static bool GetKeyDown (KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public class AsyncOperation {
		internal string sceneName;
		public float progress { get; internal set; }
	}

	public static class Application {
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel (string name) { EngineHost.pendingLoad = name; }
	}

	public static class Resources {
		/// <summary>
		/// The operation is returned already finished, with progress 1, whereas Unity unloads over
		/// the following frames and reports progress below 1 until then.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets () { return new AsyncOperation { progress = 1f }; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The progress grows a quarter a frame; the scene switches at the end of the frame it reaches 1.</summary>
		public static AsyncOperation LoadSceneAsync (string sceneName) {
			EngineHost.asyncLoad = new AsyncOperation { sceneName = sceneName };
			return EngineHost.asyncLoad;
		}
	}
}
