/*
 * Checks that the rank saved in PlayerPrefs chooses the enemy spawn delay, and that the card and
 * enemy weights add up to fixed sums. Balance wipes the prefs, writes the rank and only then adds
 * a Balancing component, so each theory row starts from its own rank alone. The pick tests wire
 * prefab components into a CardSlot or an EnemyFactory in the order of the Balancing weight
 * arrays. They then draw 40000 seeded picks and compare each item's share with its weight over the
 * sum.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BalancingTests {
	/// <summary>
	/// Clearing the prefs first keeps a rank from an earlier test out of this one; the rank is
	/// written before the component exists.
	/// </summary>
	static void Balance(int rank) {
		Play.ClearPrefs();
		PlayerPrefs.SetInt("rank", rank);
		new GameObject("Balancing").AddComponent<Balancing>();
	}

	/// <summary>
	/// The name is given so the object can be told apart; the component is added to what
	/// Engine.Prefab returns.
	/// </summary>
	static T Prefab<T>(string name) where T : Component, new() {
		return Engine.Prefab(new GameObject(name)).AddComponent<T>();
	}

	/// <summary>
	/// Balance runs twice so that a second component must not add the weights again: the sums stay
	/// 6700 and 3350. The delay is the rank's base divided by 0.7, e.g. rank 1 gives 4.0 / 0.7 ≈
	/// 5.7143, checked to 4 decimals.
	/// </summary>
	[Theory]
	[InlineData(1, 4.0f)]
	[InlineData(25, 0.9f)]
	public void RankPicksSpawnDelayAndWeightsAreSummedOnce(int rank, float delay) {
		Balance(rank);
		Balance(rank);
		Assert.Equal(delay / 0.7f, Balancing.enemySpawnDelay, 4);
		Assert.Equal(6700, Balancing.cardOccuranceSum);
		Assert.Equal(3350, Balancing.enemyOccuranceSum);
	}

	/// <summary>
	/// Each item is picked at its weight's share of the sum; the first takes the extra weight of
	/// the entries past the last item.
	/// </summary>
	static void AssertShares<T>(System.Func<T> pick, T[] items, int[] weights, int sum) where T : Object {
		// A fixed seed makes the 40000 draws the same on every run, so the 0.01 share tolerance
		// cannot fail by chance.
		Random.InitState(3);
		var picks = Enumerable.Range(0, 40000).Select(i => pick()).ToList();
		for (int i = 0; i < items.Length; i++) {
			// For example, with 8 items and 10 weights, item 0 is expected at (weights[0] +
			// weights[8] + weights[9]) / sum.
			int weight = i == 0 ? weights[0] + weights.Skip(items.Length).Sum() : weights[i];
			// The count compares with Object's ==, so a pick counts only when it is the very
			// component given in items.
			Assert.Equal(weight / (double)sum, picks.Count(p => p == items[i]) / 40000.0, 0.01);
		}
	}

	[Fact]
	public void CardPickFollowsTheWeights() {
		Balance(1);
		CardSlot slot = new GameObject("CardSlot").AddComponent<CardSlot>();
		// Each assignment both fills the slot's field and puts the prefab at the same index as its
		// weight in cardOccurances.
		Card[] cards = {
			slot.swordsmanCard = Prefab<Card_Swordsman>("Swordsman"), slot.archerCard = Prefab<Card_Archer>("Archer"),
			slot.beamCard = Prefab<Card_Beam>("Beam"), slot.healerCard = Prefab<Card_Healer>("Healer"),
			slot.wizardCard = Prefab<Card_Wizard>("Wizard"), slot.trapperCard = Prefab<Card_Trapper>("Trapper"),
			slot.guardsCard = Prefab<Card_Guards>("Guards"), slot.tricksterCard = Prefab<Card_Trickster>("Trickster")
		};
		AssertShares(slot.RandomCardFromOccuranceValues, cards, Balancing.cardOccurances, 6700);
	}

	[Fact]
	public void EnemyPickFollowsTheWeights() {
		Balance(1);
		EnemyFactory factory = new GameObject("EnemyFactory").AddComponent<EnemyFactory>();
		// Any enemy weights past the fourth are counted into the grunt's expected share by
		// AssertShares.
		Enemy[] enemies = {
			factory.grunt = Prefab<Grunt>("Grunt"), factory.centaur = Prefab<Centaur>("Centaur"),
			factory.troll = Prefab<Troll>("Troll"), factory.shaman = Prefab<Shaman>("Shaman")
		};
		AssertShares(factory.RandomEnemyFromOccuranceValues, enemies, Balancing.enemyOccurances, 3350);
	}
}
