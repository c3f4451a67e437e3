using System.Linq;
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
		return Capture(() => {
			foreach (string command in commands) {
				Host.Run(command);
			}
		});
	}

	/// <summary>
	/// What the action prints; it fails on any script's exception.
	/// </summary>
	public static string Capture(System.Action action) {
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try {
			action();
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

/// <summary>
/// A quiet field for the card and enemy tests: no waves, no militia, and the units each test
/// places itself, as the factories place them.
/// </summary>
static class Quiet {
	public static EnemyFactory Enemies {
		get { return GameObject.Find("EnemyFactory").GetComponent<EnemyFactory>(); }
	}

	public static void Start() {
		Play.Start();
		Play.Run("click PlayButton");
		Enemies.StopAllCoroutines();
		GameObject.Find("MilitiaFactory").GetComponent<MilitiaFactory>().StopAllCoroutines();
		foreach (GameObject gameObject in Engine.objects.Where(g => g.tag == "Enemy" || g.tag == "Ally" || g.name == "New Game Object")) {
			Object.Destroy(gameObject);
		}
		Play.Run("wait 0.1");
	}

	/// <summary>
	/// Slot 1 draws the card from the deck.
	/// </summary>
	public static Card Deal(int card) {
		Controller.Instance.deck.Clear();
		Controller.Instance.deck.AddRange(new[] { card, card });
		Object.Destroy(Field.Slot(1).card.gameObject);
		Play.Run("wait 4.8");
		return Field.Slot(1).card;
	}

	/// <summary>
	/// Plays the card in slot 1 into the lane with a click.
	/// </summary>
	public static void PlayCard(int lane) {
		Play.Run("click CardSlot1", "click ClickArea" + new[] { "Left", "Mid", "Right" }[lane]);
	}

	public static Swordsman Swordsman(int lane, float y) {
		return Place(((Card_Swordsman)Field.Slot(1).swordsmanCard).unit, lane, y);
	}

	public static T Place<T>(T prefab, int lane, float y) where T : Object {
		Controller c = Controller.Instance;
		float x = new[] { c.leftSpawn, c.midSpawn, c.rightSpawn }[lane].x;
		return Object.Instantiate(prefab, new Vector3(x, y, c.leftSpawn.z), Quaternion.identity);
	}
}
