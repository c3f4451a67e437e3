/*
 * Drives the seeded game through host command strings and checks the printed screen dump and the
 * live objects behind it. Each test enters the game from the main menu, then clicks, drags and
 * waits, reading state through Controller.Instance, the card slots and Field's lane lookups. The
 * fixed seed keeps the opening hand the same in every test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The seeded game starts with a trapper, an archer and a chronosphere in the hand.
/// </summary>
public class GameTests {
	/// <summary>
	/// Play.Start leaves the game at the main menu, so the click is what loads the game.
	/// </summary>
	static void StartGame(params (string, int)[] prefs) {
		Play.Start(prefs);
		Play.Run("click PlayButton");
	}

	[Fact]
	public void GameStartsWithDeckBasesRankHintAndHand() {
		Play.Start(("rank", 10));
		string screen = Play.Run("click PlayButton", "show");
		// At rank 10 the delay should be 2.2/0.7, about 3.1429, compared to four decimal places.
		Assert.Equal(2.2f / 0.7f, Balancing.enemySpawnDelay, 4);
		// Sums the leading count of each non-empty piece of the logged deck line. Three of those
		// cards already sit in the hand, so the deck holds three fewer.
		int logged = Regex.Match(screen, "PLAYER DECK\\|(.*)").Groups[1].Value.Split('|').Where(s => s != "").Sum(s => int.Parse(s.Split(' ')[0]));
		Assert.Equal(logged - 3, Controller.Instance.deck.Count);
		foreach (string line in new[] { "text PlayerHPText: 100", "text EnemyHPText: 100", "bar PlayerHealthBar 1", "bar EnemyHealthBar 1", "text RankText: Rank: 10", "Drag a card\\ninto a lane!", "slot CardSlot1: TRAPPER", "slot CardSlot2: ARCHER", "slot CardSlot3: CHRONOSPHERE" }) {
			Assert.Contains(line, screen);
		}
	}

	[Fact]
	public void ClickSelectsACard() {
		StartGame();
		string screen = Play.Run("click CardSlot2", "show");
		foreach (string line in new[] { "sound card 1", "text CurrentCardTitleText: ARCHER", "text CurrentCardDescriptionText: Fires arrows at enemies", "image DropZoneLeft alpha 0.15", "image DropZoneRight alpha 0.15", "slot CardSlot2: ARCHER (selected)" }) {
			Assert.Contains(line, screen);
		}
		Play.Run("click CardSlot1");
		Assert.Equal(Controller.Instance.selectionColor, Field.Slot(1).card.GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.white, Field.Slot(2).card.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void ClickOnALanePlaysTheSelectedCard() {
		StartGame();
		Assert.Null(Field.Unit<Archer>(0));
		// With nothing selected, a lane click plays nothing and the trapper stays in slot 1.
		Assert.Contains("slot CardSlot1: TRAPPER", Play.Run("click ClickAreaLeft", "show"));
		string screen = Play.Run("click CardSlot2", "click ClickAreaRight", "show");
		Assert.NotNull(Field.Unit<Archer>(2));
		Assert.Null(Controller.Instance.selectedCard);
		Assert.Contains("text CurrentCardDescriptionText: Drag a card\\ninto a lane!", screen);
		Assert.Matches("slot CardSlot2: (empty|next)", screen);
		SpriteRenderer box = GameObject.Find("CardDescriptionBackground").GetComponent<SpriteRenderer>();
		// A zone click with nothing selected turns the description background light red, and it is
		// back to the selection colour 0.2 seconds later.
		Play.Run("click DropZoneLeft");
		Assert.Equal(new Color(1f, 0.5f, 0.5f, 1f), box.color);
		Play.Run("wait 0.2");
		Assert.Equal(Controller.Instance.selectionColor, box.color);
	}

	[Fact]
	public void DragOntoAZonePlaysTheCard() {
		StartGame();
		// The card passes over the left zone and is dropped on the middle one, so the archer lands
		// in lane 1.
		string screen = Play.Run("drag CardSlot2 DropZoneLeft DropZoneMid", "show");
		Assert.NotNull(Field.Unit<Archer>(1));
		Assert.Contains("image DropZoneMid alpha 0\n", screen);
		Assert.Matches("slot CardSlot2: (empty|next)", screen);
		Assert.False(Controller.Instance.isDragging);
	}

	[Fact]
	public void EmptiedSlotShowsTheNextCardThenPlacesIt() {
		StartGame();
		Play.Run("click CardSlot1", "click ClickAreaLeft", "wait 1");
		// One second after the play, the slot shows the next card with its bar at 0.2. At 4.8
		// seconds the card itself is in place.
		Assert.Matches("slot CardSlot1: next [A-Za-z]+Card, bar 0.2", Play.Run("show"));
		Assert.Matches("slot CardSlot1: [A-Z ]+\n", Play.Run("wait 3.8", "show"));
	}

	[Fact]
	public void DeckRefillsWhenItRunsEmpty() {
		StartGame();
		// Leaving one entry makes the redraw empty the deck, which must log a new deck of more
		// than 30 entries.
		Controller.Instance.deck.RemoveRange(1, Controller.Instance.deck.Count - 1);
		Assert.Contains("PLAYER DECK|", Play.Run("click CardSlot1", "click ClickAreaLeft", "wait 0.1"));
		Assert.True(Controller.Instance.deck.Count > 30);
	}

	[Fact]
	public void BuildingIsAChronosphereOnlyWhenNoneIsAbout() {
		StartGame();
		CardSlot slot = Field.Slot(1);
		Card Building() {
			Controller.Instance.deck.Clear();
			Controller.Instance.deck.AddRange(new[] { 10, 10 });
			return slot.RandomCard();
		}
		// While the chronosphere is in hand, and then on the field after it is played, every draw
		// is a turret.
		Assert.All(Enumerable.Range(0, 10).Select(i => Building()), c => Assert.IsType<Card_Turret>(c));
		Play.Run("click CardSlot3", "click ClickAreaMid");
		Assert.All(Enumerable.Range(0, 10).Select(i => Building()), c => Assert.IsType<Card_Turret>(c));
		// Once it is dead, some of ten draws give a chronosphere, until drawingChronosphere is
		// set.
		Object.FindObjectsOfType<Chronosphere>()[0].health = 0;
		Play.Run("wait 0.1");
		Assert.Contains(Enumerable.Range(0, 10).Select(i => Building()), c => c is Card_Chronosphere);
		Controller.Instance.drawingChronosphere = true;
		Assert.All(Enumerable.Range(0, 10).Select(i => Building()), c => Assert.IsType<Card_Turret>(c));
	}

	[Fact]
	public void LaneComesFromTheSpawnX() {
		StartGame();
		Swordsman swordsman = ((Card_Swordsman)Field.Slot(1).swordsmanCard).unit;
		Controller c = Controller.Instance;
		// A point 0.01 right of the left spawn is expected in lane 2, not 0.
		Assert.Equal(new[] { 0, 1, 2, 2 }, new[] { c.leftSpawn, c.midSpawn, c.rightSpawn, c.leftSpawn + new Vector3(0.01f, 0) }.Select(at => Object.Instantiate(swordsman, at, Quaternion.identity).lane));
	}

	[Fact]
	public void OnlyALiveSelectedCardIsPlayedOrHighlighted() {
		StartGame();
		Card played = Field.Slot(1).card;
		Card other = Field.Slot(2).card;
		Play.Run("click CardSlot1", "click ClickAreaLeft", "wait 0.1");
		// The played card is gone by now, so selecting it leaves nothing selected.
		played.Select();
		Assert.Null(Controller.Instance.selectedCard);

		Play.Run("click CardSlot3");
		DropZone zone = GameObject.Find("DropZoneLeft").GetComponent<DropZone>();
		// A drag of the unselected slot 2 card is fed to the zone directly. The card survives, and
		// the zone keeps the 0.15 alpha.
		PointerEventData drag = new PointerEventData { pointerDrag = other.gameObject };
		zone.OnPointerEnter(drag);
		zone.OnDrop(drag);
		Play.Run("wait 0.1");
		Assert.True(other);
		Assert.Equal(0.15f, zone.GetComponent<Image>().color.a);

		// The selected card's drag lifts the zone to 0.3 until the pointer exits.
		drag.pointerDrag = Field.Slot(3).card.gameObject;
		zone.OnPointerEnter(drag);
		Assert.Equal(0.3f, zone.GetComponent<Image>().color.a);
		zone.OnPointerExit(drag);
		Assert.Equal(0.15f, zone.GetComponent<Image>().color.a);
	}

	[Fact]
	public void DragMovesTheCardWithCollidersOffAndEndingPutsItBack() {
		StartGame();
		Card card = Field.Slot(2).card;
		// The card follows the pointer with every card's collider off, then snaps back to its slot
		// with all colliders on again.
		PointerEventData drag = new PointerEventData { pointerDrag = card.gameObject, position = new Vector2(1.5f, 0) };
		card.OnBeginDrag(drag);
		card.OnDrag(drag);
		Assert.Equal(new Vector3(1.5f, 0, 0), card.transform.position);
		Assert.All(Object.FindObjectsOfType<Card>(), c => Assert.False(c.GetComponent<BoxCollider2D>().enabled));
		card.OnEndDrag(drag);
		Assert.Equal(Field.Slot(2).transform.position, card.transform.position);
		Assert.All(Object.FindObjectsOfType<Card>(), c => Assert.True(c.GetComponent<BoxCollider2D>().enabled));
	}

	[Fact]
	public void DrawDelayChangeWaitsForTheRedrawUnderWay() {
		StartGame();
		CardSlot idle = Field.Slot(2);
		CardSlot drawing = Field.Slot(1);
		Play.Run("click CardSlot1", "click ClickAreaLeft", "wait 0.1");
		// The idle slot takes the new delay at once. Slot 1, mid-redraw, keeps 3.3/0.7 until that
		// redraw ends within the 4.7 second wait.
		idle.ChangeDrawDelay(1f);
		drawing.ChangeDrawDelay(1f);
		Assert.Equal(1f, idle.drawDelay);
		Assert.Equal(3.3f / 0.7f, drawing.drawDelay);
		Play.Run("wait 4.7");
		Assert.Equal(1f, drawing.drawDelay);
	}
}
