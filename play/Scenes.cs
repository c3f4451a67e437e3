using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's stand-in for the Unity scene files: builds "mainmenu" and "main" in code, with every
/// object the scripts find and the prefabs they use, in blank placeholder art and sound. The lanes
/// run 1.5 apart with their towers at y -3.5; user interface elements stand off the field at x 10.
/// </summary>
public static class Scenes {
	static readonly string[] lanes = { "Left", "Mid", "Right" };

	public static void Add() {
		Engine.AddScene("mainmenu", MainMenuScene);
		Engine.AddScene("main", MainScene);
	}

	static void MainMenuScene() {
		Camera();
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.muteSprite = Blank("mute");
		menu.unMuteSprite = Blank("unmute");
		GameObject header = Canvas("Header", true);
		Label("RankText", header);
		Label("RankTextHighest", header);
		Button("PlayButton", header, menu.StartGame);
		Button("ResetRankButton", header, menu.ResetRank);
		Button("BestRankButton", header, menu.SetRankToBest);
		Button("CreditsButton", header, menu.ShowCredits);
		Button("ManualButton", header, menu.ShowManual);
		Button("MuteButton", Canvas("Canvas", true), menu.MuteSwitch).gameObject.AddComponent<Image>();
		Pages();
	}

	static void MainScene() {
		Thing<BloodSplatter>("Blood", true);
		Thing<Healing>("Healing", true);
		Thing<Explosion>("Explosion", true);
		Thing<BloodSplatter>("BuildingDamage", true);

		Swordsman swordsman = Unit<Swordsman>("Swordsman", "Ally");
		Archer archer = Unit<Archer>("Archer", "Ally");
		archer.arrow = Thing<Arrow>("Arrow");
		Wizard wizard = Unit<Wizard>("Wizard", "Ally");
		wizard.fireball = Thing<Fireball>("Fireball");
		Trapper trapper = Unit<Trapper>("Trapper", "Ally");
		trapper.trap = Thing<Trap>("Trap");
		Trickster trickster = Unit<Trickster>("Trickster", "Ally");
		trickster.sheep = Unit<Sheep>("Sheep", "Enemy");
		MagicMissile magicMissile = Thing<MagicMissile>("MagicMissile");
		magicMissile.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		Turret turret = Unit<Turret>("Turret", "Ally");
		turret.gameObject.AddComponent<LineRenderer>().enabled = false;
		Knight knight = Unit<Knight>("Knight", "Ally");
		knight.swordsman = swordsman;

		Grunt grunt = Unit<Grunt>("Grunt", "Enemy");
		Centaur centaur = Unit<Centaur>("Centaur", "Enemy");
		centaur.arrow = Thing<C_Arrow>("CentaurArrow");
		Shaman shaman = Unit<Shaman>("Shaman", "Enemy");
		shaman.grunt = grunt;
		Vampire vampire = Unit<Vampire>("Vampire", "Enemy");
		vampire.gameObject.AddComponent<LineRenderer>().enabled = false;
		Rogue rogue = Unit<Rogue>("Rogue", "Enemy");
		rogue.shadow = Thing<RogueShadow>("RogueShadow");
		rogue.shadow.rogue = rogue;

		Card_Swordsman swordsmanCard = Card<Card_Swordsman>("SwordsmanCard");
		swordsmanCard.unit = swordsman;
		Card_Archer archerCard = Card<Card_Archer>("ArcherCard");
		archerCard.unit = archer;
		Card_Beam beamCard = Card<Card_Beam>("BeamCard");
		beamCard.beam = Thing<Beam>("Beam");
		Card_Healer healerCard = Card<Card_Healer>("HealerCard");
		healerCard.unit = Unit<Healer>("Healer", "Ally");
		Card_Wizard wizardCard = Card<Card_Wizard>("WizardCard");
		wizardCard.unit = wizard;
		Card_Trapper trapperCard = Card<Card_Trapper>("TrapperCard");
		trapperCard.unit = trapper;
		Card_Guards guardsCard = Card<Card_Guards>("GuardsCard");
		guardsCard.unit = Unit<Guards>("Guards", "Ally");
		Card_Trickster tricksterCard = Card<Card_Trickster>("TricksterCard");
		tricksterCard.unit = trickster;
		Card_MagicMissile magicMissileCard = Card<Card_MagicMissile>("MagicMissileCard");
		magicMissileCard.unit = magicMissile;
		Card_Blacksmith blacksmithCard = Card<Card_Blacksmith>("BlacksmithCard");
		blacksmithCard.unit = Unit<Blacksmith>("Blacksmith", "Ally");
		Card_Chronosphere chronosphereCard = Card<Card_Chronosphere>("ChronosphereCard");
		chronosphereCard.unit = Unit<Chronosphere>("Chronosphere", "Ally");
		Card_Turret turretCard = Card<Card_Turret>("TurretCard");
		turretCard.unit = turret;
		Card_Knight knightCard = Card<Card_Knight>("KnightCard");
		knightCard.unit = knight;

		Camera();
		Make("Balancing").AddComponent<Balancing>();
		Controller controller = Make("Controller").AddComponent<Controller>();
		controller.deck = new List<int>();
		SoundPlayer sound = Make("SoundPlayer").AddComponent<SoundPlayer>();
		sound.gameObject.AddComponent<AudioSource>();
		foreach (FieldInfo field in typeof(SoundPlayer).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(sound, new AudioClip { name = field.Name });
			}
		}
		sound.muteSprite = Blank("mute");
		sound.unMuteSprite = Blank("unmute");

		for (int i = 0; i < 3; i++) {
			Make("Tower" + lanes[i], 1.5f * (i - 1), -3.5f);
			GameObject clickArea = Make("ClickArea" + lanes[i], 1.5f * (i - 1), -3.5f);
			clickArea.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.6f);
			clickArea.AddComponent<ClickArea>();
		}
		GameObject playerBase = Make("PlayerBase", 0, -4);
		playerBase.AddComponent<BoxCollider2D>().size = new Vector2(6, 0.5f);
		playerBase.AddComponent<PlayerBase>();
		GameObject enemyBase = Make("EnemyBase", 0, 3.2f);
		enemyBase.AddComponent<BoxCollider2D>().size = new Vector2(6, 0.5f);
		enemyBase.AddComponent<EnemyBase>();
		Bar("PlayerHealthBar", null);
		Bar("EnemyHealthBar", null);
		Make("CardDescriptionBackground", 10).AddComponent<SpriteRenderer>();

		GameObject hud = Canvas("GameCanvas", true);
		Label("PlayerHPText", hud, "100");
		Label("EnemyHPText", hud, "100");
		Label("RankText", hud);
		Label("CurrentCardTitleText", hud);
		Label("CurrentCardDescriptionText", hud);
		for (int i = 0; i < 3; i++) {
			int lane = i;
			Button dropZone = Button("DropZone" + lanes[i], hud, () => controller.PlaySelectedCard(lane));
			dropZone.transform.position = new Vector3(1.5f * (i - 1), 0, 0);
			dropZone.gameObject.AddComponent<Image>().color = new Color(1, 1, 1, 0);
			dropZone.gameObject.AddComponent<DropZone>();
		}
		Button("MenuButton", hud, controller.OpenMenu);
		Button("MuteButton", hud, sound.MuteSwitch).gameObject.AddComponent<Image>();

		for (int i = 0; i < 3; i++) {
			CardSlot slot = Make("CardSlot" + (i + 1), 1.8f * (i - 1), -4.5f).AddComponent<CardSlot>();
			slot.swordsmanCard = swordsmanCard;
			slot.archerCard = archerCard;
			slot.beamCard = beamCard;
			slot.healerCard = healerCard;
			slot.wizardCard = wizardCard;
			slot.trapperCard = trapperCard;
			slot.guardsCard = guardsCard;
			slot.tricksterCard = tricksterCard;
			slot.magicMissileCard = magicMissileCard;
			slot.blacksmithCard = blacksmithCard;
			slot.chronosphereCard = chronosphereCard;
			slot.turretCard = turretCard;
			slot.knightCard = knightCard;
			Bar("HealthBar", slot.gameObject);
			Make("PreviewSprite", 10, 0, slot.gameObject).AddComponent<SpriteRenderer>();
		}

		GameObject menu = Canvas("MenuCanvas", false);
		Button("ResumeButton", menu, controller.CloseMenu);
		Button("RestartButton", menu, controller.Restart);
		Button("MainMenuButton", menu, controller.BackToMenu);
		Button("CreditsButton", menu, controller.ShowCredits);
		Button("ManualButton", menu, controller.ShowManual);
		GameObject end = Canvas("GameEndCanvas", false);
		Label("GameEndText", end);
		foreach (string name in new[] { "LossSkullA", "LossSkullB", "WinMoneyA", "WinMoneyB" }) {
			Image image = Make(name, 10, 0, end).AddComponent<Image>();
			image.sprite = Blank(name);
			image.enabled = false;
		}
		Button("EndRestartButton", end, controller.Restart);
		Button("EndMenuButton", end, controller.BackToMenu);
		Pages();

		EnemyFactory enemyFactory = Make("EnemyFactory").AddComponent<EnemyFactory>();
		enemyFactory.grunt = grunt;
		enemyFactory.centaur = centaur;
		enemyFactory.troll = Unit<Troll>("Troll", "Enemy");
		enemyFactory.shaman = shaman;
		enemyFactory.sasquatch = Unit<Sasquatch>("Sasquatch", "Enemy");
		enemyFactory.gnome = Unit<Gnome>("Gnome", "Enemy");
		enemyFactory.vampire = vampire;
		enemyFactory.rogue = rogue;
		Make("MilitiaFactory").AddComponent<MilitiaFactory>().militia = Unit<Militia>("Militia", "Ally");
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null) {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		if (parent != null) {
			gameObject.transform.SetParent(parent.transform);
		}
		return gameObject;
	}

	static Sprite Blank(string name) {
		return new Sprite { name = name };
	}

	static void Camera() {
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	static GameObject Canvas(string name, bool enabled) {
		GameObject canvas = Make(name, 10);
		canvas.AddComponent<Canvas>().enabled = enabled;
		return canvas;
	}

	static void Pages() {
		Canvas("CreditsCanvas", false);
		Canvas("ManualPage1Canvas", false);
		Canvas("ManualPage2Canvas", false);
	}

	static void Label(string name, GameObject canvas, string text = "") {
		Make(name, 10, 0, canvas).AddComponent<Text>().text = text;
	}

	static Button Button(string name, GameObject parent, UnityAction onClick) {
		Button button = Make(name, 10, 0, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static HealthBar Bar(string name, GameObject parent) {
		HealthBar bar = Make(name, 10, 0, parent).AddComponent<HealthBar>();
		Make("Bar", 10, 0, bar.gameObject);
		return bar;
	}

	/// <summary>
	/// A prefab with a blank sprite; with resource, Resources.Load finds it by its name.
	/// </summary>
	static T Thing<T>(string name, bool resource = false) where T : Component, new() {
		GameObject gameObject = Engine.Prefab(Make(name), resource);
		gameObject.AddComponent<SpriteRenderer>().sprite = Blank(name);
		return gameObject.AddComponent<T>();
	}

	static T Unit<T>(string name, string tag) where T : Unit, new() {
		T unit = Thing<T>(name);
		unit.gameObject.tag = tag;
		unit.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		Bar("HealthBar", unit.gameObject).transform.localScale = new Vector3(0.15f, 0.15f, 1);
		return unit;
	}

	static T Card<T>(string name) where T : Card, new() {
		T card = Thing<T>(name);
		card.gameObject.tag = "Card";
		card.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.3f);
		return card;
	}
}
