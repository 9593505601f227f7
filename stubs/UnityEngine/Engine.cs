// Stand-in for the Unity engine's services and built-in components (Time, Input, Application, PlayerPrefs,
// Camera, physics bodies and colliders, sprites, animator, audio), written from what the scripts call;
// not Unity's code. Nothing is drawn or heard: the components keep what they were told.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	/// <summary>
	/// Game time, advanced by the host in frames of 0.02 seconds; never the wall clock.
	/// </summary>
	public static class Time {
		internal static int frame;

		public static float time { get { return frame * 0.02f; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<string> down = new HashSet<string>();

		public static bool GetKeyDown(string name) {
			return down.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key.ToString().ToLowerInvariant());
		}
	}

	public static class Application {

		public static void LoadLevel(string name) {
			Host.level = name;
		}

		public static void Quit() {
			Host.QuitCalled = true;
		}

		/// <summary>
		/// There is no browser here: the address is printed.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("Open URL: " + url);
		}
	}

	/// <summary>
	/// Saved as key=value lines in the file named by the environment variable PLAYERPREFS_FILE, else
	/// PlayerPrefs.txt in the working folder, so that the next start reads them back. Unset keys give 0.
	/// </summary>
	public static class PlayerPrefs {

		static string path {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
		}

		static Dictionary<string, string> Read() {
			var prefs = new Dictionary<string, string>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
			}
			return prefs;
		}

		static string Get(string key) {
			string value;
			return Read().TryGetValue(key, out value) ? value : "0";
		}

		static void Set(string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> p in prefs) { lines.Add(p.Key + "=" + p.Value); }
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key) { return int.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	/// <summary>
	/// An orthographic camera over a screen of 800x480 pixels, origin bottom-left.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (Camera c in Host.Live<Camera>()) {
					if (c.tag == "MainCamera") { return c; }
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float height = orthographicSize * 2, width = height * 800 / 480;
			Vector3 offset = new Vector3((position.x / 800 - 0.5f) * width, (position.y / 480 - 0.5f) * height, 0);
			return new Ray(transform.position + offset, Vector3.forward);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;

		/// <summary>
		/// A force over one fixed step, as Unity's default force mode.
		/// </summary>
		public void AddForce(Vector2 force) {
			velocity += force * Time.fixedDeltaTime / mass;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 min { get { return (Vector2)transform.position + offset - size / 2; } }
		internal Vector2 max { get { return (Vector2)transform.position + offset + size / 2; } }
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// Plays nothing, so a blend value changes nothing; keeps the last trigger, for the host's show command.
	/// </summary>
	public class Animator : Behaviour {
		public string lastTrigger = "";

		public void SetFloat(string name, float value) { }
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	/// <summary>
	/// A named clip with no sound in it.
	/// </summary>
	public class AudioClip : Object {
	}

	/// <summary>
	/// Plays no sound: a looping clip plays until stopped, any other for half a second.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		float startedAt = -1;

		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }

		public bool isPlaying {
			get { return startedAt >= 0 && gameObject.activeInHierarchy && (loop || Time.time - startedAt < 0.5f); }
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}
}
