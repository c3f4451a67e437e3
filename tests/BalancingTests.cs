using System.Linq;
using UnityEngine;
using Xunit;

public class BalancingTests {
	static void Balance(int rank) {
		Play.ClearPrefs();
		PlayerPrefs.SetInt("rank", rank);
		new GameObject("Balancing").AddComponent<Balancing>();
	}

	static T Prefab<T>(string name) where T : Component, new() {
		return Engine.Prefab(new GameObject(name)).AddComponent<T>();
	}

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

	[Fact]
	public void CardPickFollowsTheWeights() {
		Balance(1);
		Random.InitState(3);
		CardSlot slot = new GameObject("CardSlot").AddComponent<CardSlot>();
		Card[] cards = {
			slot.swordsmanCard = Prefab<Card_Swordsman>("Swordsman"), slot.archerCard = Prefab<Card_Archer>("Archer"),
			slot.beamCard = Prefab<Card_Beam>("Beam"), slot.healerCard = Prefab<Card_Healer>("Healer"),
			slot.wizardCard = Prefab<Card_Wizard>("Wizard"), slot.trapperCard = Prefab<Card_Trapper>("Trapper"),
			slot.guardsCard = Prefab<Card_Guards>("Guards"), slot.tricksterCard = Prefab<Card_Trickster>("Trickster")
		};
		var picks = Enumerable.Range(0, 40000).Select(i => slot.RandomCardFromOccuranceValues()).ToList();
		for (int i = 0; i < cards.Length; i++) {
			// Cards past the trickster fall back to the swordsman.
			int weight = i == 0 ? 800 + 550 + 350 + 650 + 400 : Balancing.cardOccurances[i];
			Assert.Equal(weight / 6700.0, picks.Count(c => c == cards[i]) / 40000.0, 0.01);
		}
	}

	[Fact]
	public void EnemyPickFollowsTheWeights() {
		Balance(1);
		Random.InitState(4);
		EnemyFactory factory = new GameObject("EnemyFactory").AddComponent<EnemyFactory>();
		Enemy[] enemies = {
			factory.grunt = Prefab<Grunt>("Grunt"), factory.centaur = Prefab<Centaur>("Centaur"),
			factory.troll = Prefab<Troll>("Troll"), factory.shaman = Prefab<Shaman>("Shaman")
		};
		var picks = Enumerable.Range(0, 40000).Select(i => factory.RandomEnemyFromOccuranceValues()).ToList();
		for (int i = 0; i < enemies.Length; i++) {
			// Enemies past the shaman fall back to the grunt.
			int weight = i == 0 ? 850 + 150 + 280 + 270 + 300 : Balancing.enemyOccurances[i];
			Assert.Equal(weight / 3350.0, picks.Count(e => e == enemies[i]) / 40000.0, 0.01);
		}
	}
}
