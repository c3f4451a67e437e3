// Stand-in for Unity's engine: Random, Time, Input, Screen, PlayerPrefs, Debug, Resources and
// SceneManager, written from what the game's scripts call. The host sets the input and the display.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive) {
			return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;

		/// <summary>
		/// Game time: it stands while timeScale is 0.
		/// </summary>
		public static float time {
			get { return (float)Engine.clock; }
		}
	}

	public static class Input {
		public static HashSet<string> keys = new HashSet<string>();
		public static bool mouseButton;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(string name) {
			return keys.Contains(name);
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseButton;
		}
	}

	public struct Resolution {
		public int width;
		public int height;
	}

	public static class Screen {
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static int width;
		public static int height;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>
	/// Kept in a plain file of key=value lines, read at the first use and written by Save.
	/// </summary>
	public static class PlayerPrefs {
		static string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void DeleteAll() {
			Values.Clear();
		}

		public static void Save() {
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return Engine.resources.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The load happens at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName) {
			Engine.pendingScene = sceneName;
		}
	}
}
