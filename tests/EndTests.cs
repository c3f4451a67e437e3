/*
 * Covers the end of a match: base HP running out, the end canvas and its text, the sounds, and the
 * rank and streak saved in PlayerPrefs. InputsOn checks that every card's collider and dragging,
 * and the menu button, are all on or all off. The streak rows show wonLastMatch meaning 0 after a
 * loss, 1 after a win and 2 just after a rank change. The other tests pause through the menu,
 * restart by button or the r key, open credits and the manual, and check sound volumes, cooldowns
 * and a mute kept across a restart.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The end of a game and the rank, the pause menu, restart and sound.
/// </summary>
public class EndTests {
	static void InputsOn(bool on) {
		Assert.All(Object.FindObjectsOfType<Card>(), c => Assert.Equal(on, c.GetComponent<BoxCollider2D>().enabled && c.draggable));
		Assert.Equal(on, GameObject.Find("MenuButton").GetComponent<Button>().enabled);
	}

	[Fact]
	public void SecondLossInARowRanksDown() {
		Quiet.Start();
		PlayerPrefs.SetInt("rank", 3);
		PlayerPrefs.SetInt("wonLastMatch", 0);
		Controller.Instance.playerBaseHP = 5;
		// Two grunts at the base strike it together, yet "sound loss" must occur only once.
		Quiet.Place(Quiet.Enemies.grunt, 0, -3.4f);
		Quiet.Place(Quiet.Enemies.grunt, 1, -3.4f);
		string output = Play.Run("wait 0.3", "show");
		foreach (string line in new[] { "text PlayerHPText: 0", "scale 0", "canvas GameEndCanvas", "text GameEndText: YOU LOST!\\nYou ranked down!", "image LossSkullA", "image LossSkullB" }) {
			Assert.Contains(line, output);
		}
		Assert.Single(Regex.Matches(output, "sound loss"));
		InputsOn(false);
		// Rank 3 with a previous loss drops to 2, and wonLastMatch becomes 2.
		Assert.Equal(new[] { 2, 2 }, new[] { PlayerPrefs.GetInt("rank", 0), PlayerPrefs.GetInt("wonLastMatch", 0) });
	}

	[Fact]
	public void SecondWinInARowRanksUpAndIsSavedForTheNextStart() {
		Quiet.Start();
		Controller.Instance.enemyBaseHP = 5;
		Quiet.Swordsman(2, 2.6f);
		string output = Play.Run("wait 0.3", "show");
		foreach (string line in new[] { "sound victory 0.3", "text EnemyHPText: 0", "canvas GameEndCanvas", "text GameEndText: YOU WON!\\nYou ranked up!", "image WinMoneyA", "image WinMoneyB" }) {
			Assert.Contains(line, output);
		}
		Assert.Contains("bestRank=2", File.ReadAllText(PlayerPrefs.path));
		// Setting the path, even to itself, drops the cached values, so the next read comes from
		// the file and proves Save wrote it.
		PlayerPrefs.path = PlayerPrefs.path;
		Engine.Load("mainmenu");
		output = Play.Run("show");
		Assert.Contains("text RankText: Rank: 2", output);
		Assert.Contains("text RankTextHighest: Best Rank: 2", output);
	}

	[Theory]
	[InlineData(false, 0, 3, 2, 2, true)]
	[InlineData(false, 0, 1, 1, 0, false)]
	[InlineData(false, 2, 3, 3, 0, false)]
	[InlineData(true, 1, 24, 25, 2, true)]
	[InlineData(true, 1, 25, 25, 1, false)]
	[InlineData(true, 0, 3, 3, 1, false)]
	public void StreakDecidesTheRankWithinItsBounds(bool won, int wonLastMatch, int rank, int newRank, int newWonLastMatch, bool message) {
		Quiet.Start();
		PlayerPrefs.SetInt("wonLastMatch", wonLastMatch);
		PlayerPrefs.SetInt("rank", rank);
		PlayerPrefs.SetInt("bestRank", rank);
		if (won) {
			Controller.Instance.LoseEnemyHP(100);
		} else {
			Controller.Instance.LosePlayerHP(100);
		}
		// bestRank starts equal to the rank, so it must end at the larger of the old and new
		// ranks.
		Assert.Equal(new[] { newRank, newWonLastMatch, System.Math.Max(rank, newRank) }, new[] { "rank", "wonLastMatch", "bestRank" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Assert.Equal(message, GameObject.Find("GameEndText").GetComponent<Text>().text.Contains("You ranked"));
	}

	[Fact]
	public void MenuPausesAndResumeUndoesIt() {
		Play.Start();
		Play.Run("click PlayButton", "click CardSlot1");
		// A card slot clicked while paused must not become selected, and inputs stay off until
		// Resume.
		string output = Play.Run("click MenuButton", "click CardSlot2", "show");
		Assert.Contains("scale 0", output);
		Assert.Contains("canvas MenuCanvas", output);
		Assert.DoesNotContain("(selected)", output);
		InputsOn(false);
		output = Play.Run("click ResumeButton", "show");
		Assert.Contains("scale 1", output);
		Assert.DoesNotContain("canvas MenuCanvas", output);
		InputsOn(true);
	}

	[Fact]
	public void RestartByButtonOrKeyStartsAFreshGame() {
		Play.Start();
		Play.Run("click PlayButton");
		Controller first = Controller.Instance;
		first.LosePlayerHP(10);
		Assert.Contains("PLAYER DECK|", Play.Run("click MenuButton", "click RestartButton"));
		Controller second = Controller.Instance;
		// Restarting builds a new Controller with the player base back at 100.
		Assert.NotEqual(first, second);
		Assert.Contains("text PlayerHPText: 100", Play.Run("show"));
		second.LosePlayerHP(100);
		// After a loss the r key restarts with time scale 1.
		Assert.Contains("scale 1", Play.Run("key r", "show"));
		Assert.NotEqual(second, Controller.Instance);
		Assert.Contains("canvas Header", Play.Run("click MenuButton", "click MainMenuButton", "show"));
	}

	[Fact]
	public void GameMenuOpensCreditsAndTheManual() {
		Play.Start();
		Play.Run("click PlayButton", "click MenuButton");
		Assert.Contains("canvas CreditsCanvas", Play.Run("click CreditsButton", "show"));
		Assert.DoesNotContain("canvas CreditsCanvas", Play.Run("click CreditsCanvas", "show"));
		Assert.Contains("canvas ManualPage1Canvas", Play.Run("click ManualButton", "show"));
		Assert.Contains("canvas ManualPage2Canvas", Play.Run("click ManualPage1Canvas", "show"));
		string output = Play.Run("click ManualPage2Canvas", "show");
		Assert.DoesNotContain("canvas Manual", output);
		Assert.Contains("canvas MenuCanvas", output);
	}

	[Fact]
	public void SoundsPlayAtTheirVolumeOncePerCooldownAndMuteIsKept() {
		Play.Start();
		Play.Run("click PlayButton");
		SoundPlayer sound = Controller.Instance.SoundPlayer;
		string output = Play.Run("click CardSlot1", "click CardSlot2");
		// Two card clicks at once give one card sound at volume 1, while another 0.1 s later plays
		// again.
		Assert.Single(Regex.Matches(output, "sound card 1"));
		Assert.Contains("sound card 1", Play.Run("wait 0.1", "click CardSlot1"));
		output = Play.Capture(() => {
			sound.SwordClash();
			sound.SwordClash();
			sound.Loss();
			sound.Loss();
		});
		// Two SwordClash calls give one sound at 0.3, while both Loss calls sound at 0.65.
		Assert.Equal("sound swordClash 0.3\nsound loss 0.65\nsound loss 0.65\n", output);
		Play.Run("key m");
		Assert.Equal(0, PlayerPrefs.GetInt("volume", 1));
		// Volume 0 is saved in the prefs and survives the restart, so the card sound then plays at
		// 0.
		Assert.Contains("sound card 0", Play.Run("key r", "click CardSlot1"));
		Assert.Contains("image MuteButton mute", Play.Run("show"));
	}
}
