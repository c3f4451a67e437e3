/*
 * Plays battles through the Play and Quiet helpers: units are placed by lane and height, game time
 * is advanced with "wait", and the "show" output is read for sounds, texts, bars and objects.
 * Preview finds the spawn preview of one side by its name and whether it sits above y 0, and Lane
 * turns an x position back into a lane index. The tests cover spawning and its timing, targeting,
 * combat and its healthbars, base damage, buffs and the Chronosphere draw delay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The waves, the militia, combat and the bases, and the rules that the cards and enemies rest on.
/// </summary>
public class BattleTests {
	static EnemyFactory Enemies {
		get { return Quiet.Enemies; }
	}

	/// <summary>
	/// The comparison reads as (y &gt; 0) == enemy, so true picks the preview above the middle.
	/// Single throws unless exactly one such object exists, so call it while a preview is out.
	/// </summary>
	static GameObject Preview(bool enemy) {
		return Engine.objects.Single(g => g.name == "New Game Object" && g.transform.position.y > 0 == enemy);
	}

	/// <summary>
	/// Lanes are 1.5 apart with lane 1 at x 0: x -1.5 gives -1 + 1 = 0 and x 1.5 gives 2; rounding
	/// absorbs small drift.
	/// </summary>
	static int Lane(GameObject gameObject) {
		return Mathf.RoundToInt(gameObject.transform.position.x / 1.5f) + 1;
	}

	[Fact]
	public void EnemiesStartInTwoLanesThenComeAfterAGrowingPreview() {
		Play.Start(("rank", 25));
		Assert.Contains("ENEMY DECK|", Play.Run("click PlayButton"));
		Enemy[] start = Object.FindObjectsOfType<Enemy>();
		Assert.Equal(2, start.Select(e => e.lane).Distinct().Count());
		GameObject preview = Preview(true);
		// A fresh enemy preview is dark grey at full alpha; by 0.5 s it has grown part way but not
		// to full scale.
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 1), preview.GetComponent<SpriteRenderer>().color);
		Play.Run("wait 0.5");
		Assert.InRange(preview.transform.localScale.x, 0.8f, 0.95f);
		// Two enemies on the field: the wait is 0.9 / 0.7 s times 0.75.
		Play.Run("wait 0.4");
		Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
		Play.Run("wait 0.2");
		// Except leaves only the newly spawned enemy, which must come in the previewed lane, after
		// which the preview is destroyed and tests false.
		Enemy next = Object.FindObjectsOfType<Enemy>().Except(start).Single();
		Assert.Equal(Lane(preview), next.lane);
		Assert.False(preview);
	}

	[Fact]
	public void MilitiaComeOneAfterAnotherWithTheirPreviews() {
		Play.Start();
		Play.Run("click PlayButton");
		Assert.InRange(Object.FindObjectsOfType<Militia>().Single().lane, 0, 2);
		// The lane is read now because the preview is gone once its militia arrives.
		int lane = Lane(Preview(false));
		// A second militia must not appear by 4.9 s but must by 5.1 s.
		Play.Run("wait 4.9");
		Assert.Single(Object.FindObjectsOfType<Militia>());
		Play.Run("wait 0.2");
		Assert.Equal(2, Object.FindObjectsOfType<Militia>().Length);
		Assert.NotNull(Field.Unit<Militia>(lane));
	}

	[Fact]
	public void UnitsMarchFightBleedAndDie() {
		Quiet.Start();
		Swordsman ally = Quiet.Swordsman(0, -2);
		Grunt grunt = Quiet.Place(Enemies.grunt, 0, -1);
		Grunt otherLane = Quiet.Place(Enemies.grunt, 1, -1.6f);
		// The grunt in lane 1 stays at 75, showing fights stay within a lane.
		string output = Play.Run("wait 1.5", "show");
		Assert.Contains("object Blood(Clone)", output);
		Assert.Equal(grunt, ally.target);
		Assert.True(grunt.health < 75);
		// The bar's x scale is health over the grunt's full 75, e.g. 60 health gives 0.8.
		Assert.Equal((float)grunt.health / 75, grunt.transform.Find("HealthBar").Find("Bar").localScale.x);
		Assert.Equal(75, otherLane.health);
		// With 1 health the next blow kills the grunt, and the ally then marches on, so its y
		// grows.
		grunt.health = 1;
		Play.Run("wait 1.2");
		Assert.False(grunt);
		float y = ally.transform.position.y;
		Play.Run("wait 0.5");
		Assert.True(ally.transform.position.y > y);
	}

	[Fact]
	public void UnitsAtABaseCostItsAttackVersusBase() {
		Quiet.Start();
		// Each unit stands at the far base, and each costs that base 5 of its 100 HP and is gone
		// afterwards.
		Grunt grunt = Quiet.Place(Enemies.grunt, 0, -3.4f);
		Swordsman ally = Quiet.Swordsman(2, 2.6f);
		string output = Play.Run("wait 0.3", "show");
		foreach (string line in new[] { "sound baseSmash", "text PlayerHPText: 95", "bar PlayerHealthBar 0.95", "text EnemyHPText: 95", "bar EnemyHealthBar 0.95" }) {
			Assert.Contains(line, output);
		}
		Assert.False(grunt);
		Assert.False(ally);
	}

	[Fact]
	public void InvisibleGnomeIsShownBeforeItStrikesTheBase() {
		Quiet.Start();
		Gnome gnome = Quiet.Place(Enemies.gnome, 1, -2.6f);
		Play.Run("wait 0.7");
		Assert.True(gnome.invisible);
		// Steps of 0.01 s find the moment the gnome shows itself; it is fully opaque then and has
		// not yet struck, since the base is still at 100.
		while (gnome.invisible) {
			Play.Run("wait 0.01");
		}
		Assert.Equal(1, gnome.GetComponent<SpriteRenderer>().color.a);
		Assert.Contains("text PlayerHPText: 100", Play.Run("wait 0.1", "show"));
		Assert.Contains("text PlayerHPText: 97", Play.Run("wait 0.1", "show"));
		Assert.False(gnome);
	}

	[Fact]
	public void TargetIsTheNearestInTheLaneWithinRange() {
		Quiet.Start();
		Swordsman ally = Quiet.Swordsman(1, -2);
		// One grunt goes in lane 0 and three in lane 1; each is then set straight ahead of the
		// ally at 0, 0.8, 0.6 and 0.5.
		Grunt[] grunts = new[] { 0, 1, 1, 1 }.Select(lane => Quiet.Place(Enemies.grunt, lane, 0)).ToArray();
		Play.Run("wait 0.02");
		float[] distances = { 0, 0.8f, 0.6f, 0.5f };
		for (int i = 0; i < 4; i++) {
			grunts[i].transform.position = ally.transform.position + new Vector3(0, distances[i]);
		}
		// The ally takes the grunt at 0.5, the nearest in its lane, and that grunt takes the ally
		// back. The grunt at 0.8 finds nothing, so its range is shorter than 0.8.
		ally.FindTarget();
		grunts[3].FindTarget();
		Assert.Equal(grunts[3], ally.target);
		Assert.Equal(ally, grunts[3].target);
		grunts[1].FindTarget();
		Assert.Null(grunts[1].target);
		// With the two nearer grunts invisible, only the one at 0.8 is left, so the ally's range
		// is also under 0.8.
		grunts[2].invisible = true;
		grunts[3].invisible = true;
		ally.FindTarget();
		Assert.Null(ally.target);
	}

	[Fact]
	public void TricksterSkipsInvisibleEnemiesAndSheep() {
		Quiet.Start();
		Trickster trickster = Quiet.Place(((Card_Trickster)Field.Slot(1).tricksterCard).unit, 2, -2);
		Gnome hidden = Quiet.Place(Enemies.gnome, 2, -1);
		// The sheep stands nearer the trickster than the gnome, yet neither it nor the invisible
		// gnome is chosen.
		Sheep sheep = Quiet.Place(trickster.sheep, 2, -1.5f);
		Play.Run("wait 0.02");
		hidden.invisible = true;
		trickster.FindTarget();
		Assert.Null(trickster.target);
		hidden.invisible = false;
		trickster.FindTarget();
		Assert.Equal(hidden, trickster.target);
	}

	[Fact]
	public void BuffDoesNotStackAndOnlyItsOwnIsUndone() {
		Quiet.Start();
		Quiet.Deal(9);
		Swordsman ally = Quiet.Swordsman(0, -2.5f);
		Play.Run("wait 0.05");
		ally.Freeze();
		Quiet.PlayCard(0);
		Blacksmith first = Field.Unit<Blacksmith>(0);
		Quiet.Deal(9);
		Quiet.PlayCard(0);
		Play.Run("wait 0.1");
		Blacksmith second = Object.FindObjectsOfType<Blacksmith>().Single(b => b != first);
		// The ally is doubled once to 10, not twice; the first blacksmith is itself buffed by the
		// second, from 1 to 6.
		Assert.Equal(new[] { 10, 6 }, new[] { ally.attack, first.attack });
		second.health = 0;
		Play.Run("wait 0.1");
		// Killing the second blacksmith takes back only its own buff: the ally keeps the first's
		// and stays at 10.
		Assert.Equal(new[] { 10, 1 }, new[] { ally.attack, first.attack });
		first.health = 0;
		Play.Run("wait 0.1");
		Assert.Equal(5, ally.attack);
	}

	[Fact]
	public void OnlyTheLastChronosphereRestoresTheDrawDelay() {
		Quiet.Start();
		Chronosphere prefab = ((Card_Chronosphere)Field.Slot(1).chronosphereCard).unit;
		Chronosphere[] chronospheres = { Quiet.Place(prefab, 0, -2.875f), Quiet.Place(prefab, 2, -2.875f) };
		Play.Run("wait 0.1");
		chronospheres[0].health = 0;
		Play.Run("wait 0.1");
		// With one chronosphere left the delay stays at 2.35 / 0.7 ≈ 3.357, and it returns to 3.3
		// / 0.7 ≈ 4.714 only when none remain.
		Assert.Equal(2.35f / 0.7f, Field.Slot(2).drawDelay, 4);
		chronospheres[1].health = 0;
		Play.Run("wait 0.1");
		Assert.Equal(3.3f / 0.7f, Field.Slot(2).drawDelay, 4);
	}

	[Theory]
	[InlineData(1, 0.5f)]
	[InlineData(2, 0.75f)]
	[InlineData(3, 0.85f)]
	[InlineData(4, 0.9f)]
	[InlineData(7, 1f)]
	[InlineData(9, 1.1f)]
	[InlineData(10, 1.25f)]
	public void SpawnWaitFollowsTheEnemyCount(int count, float factor) {
		Quiet.Start();
		for (int i = 1; i < count; i++) {
			Quiet.Place(Enemies.grunt, i % 3, 2.6f);
		}
		Enemies.SpawnEnemy(0, Enemies.grunt);
		Transform preview = Preview(true).transform;
		// Timing starts after SpawnEnemy and ends when the preview first leaves scale 0, found in
		// 0.01 s steps.
		float start = Time.time;
		while (preview.localScale.x == 0) {
			Play.Run("wait 0.01");
		}
		// The preview grows in ten steps over the wait.
		Assert.InRange(Time.time - start, 4f / 0.7f * factor / 10, 4f / 0.7f * factor / 10 + 0.016f);
	}
}
