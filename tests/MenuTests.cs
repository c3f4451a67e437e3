/*
 * Checks the main menu: the window size picked from the display height, the rank texts, the mute
 * state kept in PlayerPrefs, and the credits and manual overlays. Each test starts at the menu
 * with the given prefs and reads the printed screen dump after clicks and key presses.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Display heights map to fixed window sizes. The 800 and 799 cases sit on either side of the
	/// step down to 360x640.
	/// </summary>
	[Theory]
	[InlineData(1600, "900x1600")]
	[InlineData(1280, "720x1280")]
	[InlineData(1080, "540x960")]
	[InlineData(800, "432x768")]
	[InlineData(799, "360x640")]
	public void MenuOpensWithWindowRanksAndMuteSprite(int displayHeight, string window) {
		// Best rank is stored as 2 but shown as 3, matching the current rank. Volume 0 shows the
		// mute sprite.
		Play.Start(("rank", 3), ("bestRank", 2), ("volume", 0));
		// Play.Start already loaded the menu at height 1080, so the menu is loaded again to pick
		// up the new height.
		Screen.currentResolution = new Resolution { width = 3000, height = displayHeight };
		Engine.Load("mainmenu");
		string screen = Play.Run("show");
		Assert.Contains("window " + window, screen);
		Assert.Contains("text RankText: Rank: 3", screen);
		Assert.Contains("text RankTextHighest: Best Rank: 3", screen);
		Assert.Contains("image MuteButton mute", screen);
	}

	[Fact]
	public void PlayLoadsTheGame() {
		Play.Start();
		string screen = Play.Run("click PlayButton", "show");
		Assert.Contains("PLAYER DECK|", screen);
		Assert.Contains("canvas GameCanvas", screen);
		Assert.Matches("slot CardSlot3: [A-Z]+", screen);
	}

	[Fact]
	public void MuteByButtonAndKeyIsStored() {
		Play.Start();
		Assert.Contains("image MuteButton mute", Play.Run("click MuteButton", "show"));
		// Each default is the opposite of the expected value, so the assertion passes only if the
		// toggle was stored.
		Assert.Equal(0, PlayerPrefs.GetInt("volume", 1));
		Assert.Contains("image MuteButton unmute", Play.Run("key m", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("volume", 0));
	}

	[Fact]
	public void ResetRankMakesItOne() {
		Play.Start(("rank", 5), ("bestRank", 5));
		Assert.Contains("text RankText: Rank: 1", Play.Run("click ResetRankButton", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("rank", 0));
	}

	[Fact]
	public void RankSetToBest() {
		Play.Start(("rank", 2), ("bestRank", 7));
		string screen = Play.Run("click BestRankButton", "show");
		Assert.Contains("text RankText: Rank: 7", screen);
		Assert.Contains("text RankTextHighest: Best Rank: 7", screen);
	}

	[Fact]
	public void CreditsOpenAndCloseWithTheNextClick() {
		Play.Start();
		string screen = Play.Run("click CreditsButton", "show");
		Assert.Contains("canvas CreditsCanvas", screen);
		// While the credits are open the header is hidden. The next click, even on PlayButton,
		// closes them without loading the game.
		Assert.DoesNotContain("canvas Header", screen);
		screen = Play.Run("click PlayButton", "show");
		Assert.DoesNotContain("canvas CreditsCanvas", screen);
		Assert.Contains("canvas Header", screen);
		Assert.DoesNotContain("canvas GameCanvas", screen);
	}

	[Fact]
	public void ManualShowsTwoPagesThenCloses() {
		Play.Start();
		Assert.Contains("canvas ManualPage1Canvas", Play.Run("click ManualButton", "show"));
		string screen = Play.Run("click ManualPage1Canvas", "show");
		Assert.Contains("canvas ManualPage2Canvas", screen);
		Assert.DoesNotContain("canvas ManualPage1Canvas", screen);
		screen = Play.Run("click ManualPage2Canvas", "show");
		Assert.DoesNotContain("canvas ManualPage2Canvas", screen);
		Assert.Contains("canvas Header", screen);
	}
}
