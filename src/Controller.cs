/*
 * Central game state, reached through the static Instance. OnEnable sets up spawn points, base HP
 * and the shared int deck that CardSlot draws from. Cards and slots read selectedCard, isDragging
 * and drawingChronosphere here. Combat calls LosePlayerHP and LoseEnemyHP, and reaching zero ends
 * the match once: time pauses, card input is disabled and the saved rank streak in PlayerPrefs is
 * updated. Menus, credits and the two manual pages are canvases found by name and toggled here,
 * with Update routing keys and clicks to them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable, so each scene load points it at the new Controller.
	/// </summary>
	public static Controller Instance;

	public SoundPlayer SoundPlayer;

	/// <summary>
	/// Card ids 0 to 11, in the same order as CardSlot.RandomCard's switch. Ids are removed as they
	/// are drawn.
	/// </summary>
	public List<int> deck;
	private int deckSize;

	public Card selectedCard;

	/// <summary>
	/// Read by CardSlot and ClickArea to suppress clicks and new-card colliders while a card is
	/// being dragged.
	/// </summary>
	public bool isDragging;

	public float enemySpawnDelay;

	public Vector3 leftSpawn;
	public Vector3 midSpawn;
	public Vector3 rightSpawn;
	public Vector3 enemySpawnOffset;
	public Vector3 buildingOffset;

	public int playerBaseHPMax;
	public int playerBaseHP;
	public int enemyBaseHPMax;
	public int enemyBaseHP;

	public HealthBar playerHealthBar;
	public HealthBar enemyHealthBar;

	public GameObject playerHPText;
	public GameObject enemyHPText;

	public Color selectionColor;
	public Color cooldownColor;

	private GameObject currentCardTitle;
	private GameObject currentCardDescription;
	private GameObject cardDescriptionBox;

	private GameObject rankText;

	private CardSlot CardSlot1;
	private CardSlot CardSlot2;
	private CardSlot CardSlot3;

	/// <summary>
	/// True while a CardSlot is waiting to reveal a chronosphere, so that no other slot picks one.
	/// </summary>
	public bool drawingChronosphere;

	private bool creditsShowing;
	private bool manualShowing;
	private bool manualPageTwoShowing;

	/// <summary>
	/// Guards GameOver and GameWon so that only the first end condition takes effect.
	/// </summary>
	private bool gameEnded;

	private void OnEnable() {
		Instance = this;
		// Reset here because the game-end and menu paths set timeScale to 0, and Unity keeps
		// timeScale across a scene reload such as Restart.
		Time.timeScale = 1;
		SoundPlayer = GameObject.Find("SoundPlayer").GetComponent<SoundPlayer>();
		Vector3 spawnDistanceFromTower = new Vector3(-0.075f, 0.25f, 10);
		leftSpawn = GameObject.Find("TowerLeft").transform.position + spawnDistanceFromTower;
		midSpawn = GameObject.Find("TowerMid").transform.position + spawnDistanceFromTower;
		rightSpawn = GameObject.Find("TowerRight").transform.position + spawnDistanceFromTower;
		enemySpawnOffset = new Vector3(0, 5.85f, 0);
		buildingOffset = new Vector3(0, 0.375f, 0);
		selectionColor = new Color(0.9954615f, 1, 0.5176471f);
		cooldownColor = new Color(0.7f, 0.7f, 0.7f, 1);

		playerBaseHPMax = Balancing.playerBaseHPmax;
		playerBaseHP = playerBaseHPMax;
		enemyBaseHPMax = Balancing.enemyBaseHPmax;
		enemyBaseHP = enemyBaseHPMax;

		playerHealthBar = GameObject.Find("PlayerHealthBar").GetComponent<HealthBar>();
		playerHealthBar.SetSize(1f);
		enemyHealthBar = GameObject.Find("EnemyHealthBar").GetComponent<HealthBar>();
		enemyHealthBar.SetSize(1f);

		playerHPText = GameObject.Find("PlayerHPText");
		enemyHPText = GameObject.Find("EnemyHPText");

		rankText = GameObject.Find("RankText");

		// This is the target size; the actual deck size varies with rounding and the noise added
		// per card type.
		deckSize = 50;
		CreateStartingDeck();

		isDragging = false;

		gameEnded = false;
	}

	/// <summary>
	/// Appends to deck rather than replacing it. CardSlot calls it only once the deck is empty.
	/// </summary>
	public void CreateStartingDeck() {
		string deckDescription = "PLAYER DECK|";
		int noiseRange = 2;
		
		// fill with swordsmen
		int swordsmenCount = Mathf.RoundToInt((float)Balancing.SWORDSMAN_occ / (float)Balancing.cardOccuranceSum * deckSize); // 0 is swordsman
		// Each type's count is its share of cardOccuranceSum times deckSize, rounded, plus noise
		// of -2..2 (the integer maximum is exclusive). For example, weight 10 of a sum of 100
		// gives 5, then 3 to 7. A negative result adds nothing because the loop never runs.
		swordsmenCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < swordsmenCount; i++) {
			deck.Add(0);
		}
		deckDescription += swordsmenCount + " swordsmen|";
		
		// fill with archers
		int archerCount = Mathf.RoundToInt((float)Balancing.ARCHER_occ / (float)Balancing.cardOccuranceSum * deckSize); // 1 is archer
		archerCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < archerCount; i++) {
			deck.Add(1);
		}
		deckDescription += archerCount + " archers|";
		
		// fill with beams
		int beamCount = Mathf.RoundToInt((float)Balancing.BEAM_occ / (float)Balancing.cardOccuranceSum * deckSize); // 2 is beam
		beamCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < beamCount; i++) {
			deck.Add(2);
		}
		deckDescription += beamCount + " beams|";
		
		// fill with healers
		int healerCount = Mathf.RoundToInt((float)Balancing.HEALER_occ / (float)Balancing.cardOccuranceSum * deckSize); // 3 is healer
		healerCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < healerCount; i++) {
			deck.Add(3);
		}
		deckDescription += healerCount + " healers|";
		
		// fill with wizards
		int wizardCount = Mathf.RoundToInt((float)Balancing.WIZARD_occ / (float)Balancing.cardOccuranceSum * deckSize); // 4 is wizard
		wizardCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < wizardCount; i++) {
			deck.Add(4);
		}
		deckDescription += wizardCount + " wizards|";
		
		// fill with trappers
		int trapperCount = Mathf.RoundToInt((float)Balancing.TRAPPER_occ / (float)Balancing.cardOccuranceSum * deckSize); // 5 is trapper
		trapperCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < trapperCount; i++) {
			deck.Add(5);
		}
		deckDescription += trapperCount + " trappers|";
		
		// fill with guards
		int guardsCount = Mathf.RoundToInt((float)Balancing.GUARDS_occ / (float)Balancing.cardOccuranceSum * deckSize); // 6 is guard
		guardsCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < guardsCount; i++) {
			deck.Add(6);
		}
		deckDescription += guardsCount + " guards|";
		
		// fill with tricksters
		int tricksterCount = Mathf.RoundToInt((float)Balancing.TRICKSTER_occ / (float)Balancing.cardOccuranceSum * deckSize); // 7 is trickster
		tricksterCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < tricksterCount; i++) {
			deck.Add(7);
		}
		deckDescription += tricksterCount + " tricksters|";
		
		// fill with magicMissiles
		int magicMissileCount = Mathf.RoundToInt((float)Balancing.MAGICMISSILE_occ / (float)Balancing.cardOccuranceSum * deckSize); // 8 is magicMissile
		magicMissileCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < magicMissileCount; i++) {
			deck.Add(8);
		}
		deckDescription += magicMissileCount + " magic missiles|";
		
		// fill with blacksmiths
		int blacksmithCount = Mathf.RoundToInt((float)Balancing.BLACKSMITH_occ / (float)Balancing.cardOccuranceSum * deckSize); // 9 is blacksmith
		blacksmithCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < blacksmithCount; i++) {
			deck.Add(9);
		}
		deckDescription += blacksmithCount + " blacksmiths|";
		
		// fill with buildings
		int buildingCount = Mathf.RoundToInt((float)Balancing.BUILDING_occ / (float)Balancing.cardOccuranceSum * deckSize); // 10 is Building
		buildingCount += Random.Range(-noiseRange, noiseRange + 1); // add some noise
		for (int i = 0; i < buildingCount; i++) {
			deck.Add(10);
		}
		deckDescription += buildingCount + " buildings|";
		
		// fill with knights
		int knightCount = Mathf.RoundToInt((float)Balancing.KNIGHT_occ / (float)Balancing.cardOccuranceSum * deckSize); // 11 is knight
		knightCount += Random.Range(-noiseRange, noiseRange + 1);
		for (int i = 0; i < knightCount; i++) {
			deck.Add(11);
		}
		deckDescription += knightCount + " knights|";
		// The description string is used only for this log.
		Debug.Log(deckDescription);
	}

	// Start is called before the first frame update
	void Start()
    {
		playerBaseHP = playerBaseHPMax;
		enemyBaseHP = enemyBaseHPMax;

		UpdateRankText();

		currentCardTitle = GameObject.Find("CurrentCardTitleText");
		currentCardDescription = GameObject.Find("CurrentCardDescriptionText");
		UpdateSelectedCardText();
		cardDescriptionBox = GameObject.Find("CardDescriptionBackground");

		CardSlot1 = GameObject.Find("CardSlot1").GetComponent<CardSlot>();
		CardSlot2 = GameObject.Find("CardSlot2").GetComponent<CardSlot>();
		CardSlot3 = GameObject.Find("CardSlot3").GetComponent<CardSlot>();
	}

	/// <summary>
	/// Picks a portrait window size from the monitor's height, taking the tallest preset in the
	/// chain whose threshold the height meets. The false argument keeps it windowed.
	/// </summary>
	void SetResolution() {
		// get actual screen resolution
		int actualHeight = Screen.currentResolution.height;

		// set game resolution to highest available resolution
		if (actualHeight >= 1600) {
			Screen.SetResolution(900, 1600, false);
		} else if (actualHeight >= 1280) {
			Screen.SetResolution(720, 1280, false);
		} else if (actualHeight >= 1080) {
			Screen.SetResolution(540, 960, false);
		} else if (actualHeight >= 800) {
			Screen.SetResolution(432, 768, false);
		} else {
			Screen.SetResolution(360, 640, false);
		}
	}

    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown("r")) {
			Restart();
		}
		if (Input.GetKeyDown("m")) {
			SoundPlayer.MuteSwitch();
		} 

		if (creditsShowing && Input.GetMouseButtonDown(0)) {
			CloseCredits();
		}

		// Page two is checked before page one, so the click that opens page two is not also taken
		// as the click that closes it in the same frame.
		if (manualPageTwoShowing && Input.GetMouseButtonDown(0)) {
			CloseManual();
		}

		if (manualShowing && Input.GetMouseButtonDown(0)) {
			ShowManualPageTwo();
		}
    }

	public void PlaySelectedCard(int lane) {
		// Without a selection, the description box flashes instead of playing anything.
		if (selectedCard == null) {
			StartCoroutine(NoCardFlash());
			return;
		}
		selectedCard.Play(lane);
	}

	IEnumerator NoCardFlash() {
		cardDescriptionBox.GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f, 0.5f, 1.0f);
		// WaitForSeconds uses scaled time, so while the game is paused the box stays red until
		// time resumes.
		yield return new WaitForSeconds(0.2f);
		cardDescriptionBox.GetComponent<SpriteRenderer>().color = selectionColor;
	}

	public void UpdateSelectedCardText() {
		if (selectedCard == null) {
			currentCardTitle.GetComponent<Text>().text = "";
			currentCardDescription.GetComponent<Text>().text = Texts.noCardSelectedText;
		} else {
			currentCardTitle.GetComponent<Text>().text = selectedCard.title;
			currentCardDescription.GetComponent<Text>().text = selectedCard.description;
		}
	}

	public void UpdateRankText() {
		// Rank defaults to 1 before any match result has been saved.
		rankText.GetComponent<Text>().text = "Rank: " + PlayerPrefs.GetInt("rank", 1);
	}

	public void LosePlayerHP(int amount) {
		playerBaseHP -= amount;
		// The text shows the raw value first; the zero branch rewrites it so a killing blow never
		// displays a negative number.
		playerHPText.GetComponent<Text>().text = "" + playerBaseHP;
		SoundPlayer.BaseSmash();
		playerHealthBar.SetSize((float)playerBaseHP / (float)playerBaseHPMax);
		if (playerBaseHP <= 0) {
			playerBaseHP = 0;
			playerHPText.GetComponent<Text>().text = "" + playerBaseHP;
			// GameOver ignores repeat calls through gameEnded.
			GameOver();
		}
	}

	public void LoseEnemyHP(int amount) {
		enemyBaseHP -= amount;
		enemyHPText.GetComponent<Text>().text = "" + enemyBaseHP;
		SoundPlayer.BaseSmash();
		enemyHealthBar.SetSize((float)enemyBaseHP / (float)enemyBaseHPMax);
		if (enemyBaseHP <= 0) {
			enemyBaseHP = 0;
			enemyHPText.GetComponent<Text>().text = "" + enemyBaseHP;
			GameWon();
		}
	}
	
	private void GameOver() {
		// Only the first end of the match is handled; any later call returns here.
		if (!gameEnded) {
			gameEnded = true;
		} else {
			return;
		}

		// With timeScale at 0, scaled timers stop, including card draws and coroutine waits.
		Time.timeScale = 0;

		DeactivateInputs();

		int currentRank = PlayerPrefs.GetInt("rank", 1);
		GameObject.Find("GameEndCanvas").GetComponent<Canvas>().enabled = true;
		GameObject.Find("LossSkullA").GetComponent<Image>().enabled = true;
		GameObject.Find("LossSkullB").GetComponent<Image>().enabled = true;
		// wonLastMatch uses 1 for a win and 0 for a loss, and 2 for a match that just changed the
		// rank. The first-run default of 1 counts as a win. A rank-down needs two losses in a row,
		// and the 2 resets the streak.
		if (PlayerPrefs.GetInt("wonLastMatch", 1) == 0 && currentRank > 1) {
			// For example, a loss at rank 5 right after a loss gives rank 4 and marker 2, so the
			// next loss only records 0. At rank 1, a second loss just stores 0.
			PlayerPrefs.SetInt("rank", currentRank - 1);
			GameObject.Find("GameEndText").GetComponent<Text>().text = Texts.gameLostText + "\nYou ranked down!";
			PlayerPrefs.SetInt("wonLastMatch", 2);
		} else {
            GameObject.Find("GameEndText").GetComponent<Text>().text = Texts.gameLostText;
			PlayerPrefs.SetInt("wonLastMatch", 0);
		}
		Instance.SoundPlayer.Loss();
		
		// Save writes the prefs to disk now rather than when the application quits.
		PlayerPrefs.Save();
	}

	private void GameWon() {	
		if (!gameEnded) {
			gameEnded = true;
		} else {
			return;
		}

		Time.timeScale = 0;

		DeactivateInputs();

		int currentRank = PlayerPrefs.GetInt("rank", 1);
		Instance.SoundPlayer.Victory();
		GameObject.Find("GameEndCanvas").GetComponent<Canvas>().enabled = true;
		GameObject.Find("WinMoneyA").GetComponent<Image>().enabled = true;
		GameObject.Find("WinMoneyB").GetComponent<Image>().enabled = true;
		// A rank-up needs two wins in a row, the 2 resets the streak, and rank is capped at 25.
		if (PlayerPrefs.GetInt("wonLastMatch", 1) == 1 && currentRank < 25) {
			// For example, a win at rank 24 right after a win gives rank 25 and marker 2. A
			// further win at 25 skips this branch and stores 1.
			PlayerPrefs.SetInt("rank", currentRank + 1);
			GameObject.Find("GameEndText").GetComponent<Text>().text = Texts.gameWonText + "\nYou ranked up!";
			PlayerPrefs.SetInt("wonLastMatch", 2);
		} else {
			GameObject.Find("GameEndText").GetComponent<Text>().text = Texts.gameWonText;
			PlayerPrefs.SetInt("wonLastMatch", 1);
		}

		// Read back after the possible rank-up so that bestRank records the new rank.
		int savedCurrentRank = PlayerPrefs.GetInt("rank", 1);
		int savedBestRank = PlayerPrefs.GetInt("bestRank", 1);
		if (savedCurrentRank > savedBestRank) {
			PlayerPrefs.SetInt("bestRank", savedCurrentRank);
		}
		
		PlayerPrefs.Save();
	}

	private void DeactivateInputs () {
		DeselectCard();
		Card[] allCards = FindObjectsOfType<Card>();
		foreach (var item in allCards) {
			item.draggable = false;
			// Called with null to end any drag in progress, since there is no pointer event here.
			item.OnEndDrag(null);
		}
		foreach (var item in allCards) {
			// Colliders are turned off so cards stop receiving mouse input while the game is
			// paused or over.
			item.GetComponent<BoxCollider2D>().enabled = false;
		}

		GameObject.Find("MenuButton").GetComponent<Button>().enabled = false;
	}

	private void DeselectCard() {
		// Clearing selectedCard and whitening every Card-tagged sprite removes the selection tint.
		selectedCard = null;
		UpdateSelectedCardText();
		GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
		foreach (var card in cards) {
			card.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
		}
	}

	private void ActivateInputs() {
		// Restores draggability and colliders for every card but leaves the selection cleared.
		Card[] allCards = FindObjectsOfType<Card>();
		foreach (var item in allCards) {
			item.draggable = true;
		}
		foreach (var item in allCards) {
			item.GetComponent<BoxCollider2D>().enabled = true;
		}

		GameObject.Find("MenuButton").GetComponent<Button>().enabled = true;
	}
	
	public void Restart() {
		// Reloading the scene re-runs OnEnable, which resets time, HP and the deck.
		SceneManager.LoadScene("main");
	}

	public void BackToMenu() {
		SceneManager.LoadScene("mainmenu");
	}

	public void OpenMenu() {
		// Pausing first stops scaled timers, such as card draws, while the menu is open.
		Time.timeScale = 0;
		GameObject.Find("MenuCanvas").GetComponent<Canvas>().enabled = true;
		DeactivateInputs();
	}

	public void CloseMenu() {
		GameObject.Find("MenuCanvas").GetComponent<Canvas>().enabled = false;
		ActivateInputs();
		// Time resumes last, after inputs are back.
		Time.timeScale = 1;
	}

	public void ShowCredits() {
		GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled = true;
		creditsShowing = true;
	}

	public void CloseCredits() {
		GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled = false;
		creditsShowing = false;
	}

	public void ShowManual() {
		GameObject.Find("ManualPage1Canvas").GetComponent<Canvas>().enabled = true;
		manualShowing = true;
	}

	public void ShowManualPageTwo() {
		// The flags switch so that the next click in Update closes the manual instead of showing
		// page two again.
		manualShowing = false;
		manualPageTwoShowing = true;
		GameObject.Find("ManualPage1Canvas").GetComponent<Canvas>().enabled = false;
		GameObject.Find("ManualPage2Canvas").GetComponent<Canvas>().enabled = true;
	}

	public void CloseManual() {
		GameObject.Find("ManualPage2Canvas").GetComponent<Canvas>().enabled = false;
		manualPageTwoShowing = false;
	}
}
