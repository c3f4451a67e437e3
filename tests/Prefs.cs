using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Prefs {
	/// <summary>
	/// The tests keep their PlayerPrefs in a file of their own, cleared.
	/// </summary>
	public static void Clear() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "lanes-test-prefs.txt");
		PlayerPrefs.DeleteAll();
	}
}
