using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the play host does and drives it with the host's commands.
/// </summary>
static class Play {
	/// <summary>
	/// The tests keep their PlayerPrefs in a file of their own, cleared.
	/// </summary>
	public static void ClearPrefs() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "lanes-test-prefs.txt");
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// A seeded start at the main menu, with the stored PlayerPrefs given.
	/// </summary>
	public static void Start(params (string key, int value)[] prefs) {
		ClearPrefs();
		foreach (var pref in prefs) {
			PlayerPrefs.SetInt(pref.key, pref.value);
		}
		Random.InitState(7);
		Engine.errors.Clear();
		Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
		Scenes.Add();
		Engine.Load("mainmenu");
	}

	public static string Run(params string[] commands) {
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try {
			foreach (string command in commands) {
				Host.Run(command);
			}
		} finally {
			System.Console.SetOut(console);
		}
		Assert.Empty(Engine.errors);
		return output.ToString();
	}
}

static class Field {
	public static CardSlot Slot(int number) {
		return GameObject.Find("CardSlot" + number).GetComponent<CardSlot>();
	}

	public static T Unit<T>(int lane) where T : Unit {
		return System.Array.Find(Object.FindObjectsOfType<T>(), u => u.lane == lane);
	}
}
