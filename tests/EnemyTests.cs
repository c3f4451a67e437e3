/*
 * Places each enemy from the factory on a quiet field near Swordsmen at 100 health and checks its
 * attacks, targeting, specials and what it does to the player base. Waits of set length decide how
 * many hits have landed, so the damage checks are multiples of an attack value. The gnome, vampire
 * and rogue tests read state between short waits to catch stealth, drain and lane changes as they
 * happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each enemy on a quiet field, against allies placed as a card places them.
/// </summary>
public class EnemyTests {
	static EnemyFactory Enemies {
		get { return Quiet.Enemies; }
	}

	[Theory]
	[InlineData(false, 8)]
	[InlineData(true, 5)]
	public void MeleeEnemyFightsTheAllyInItsLane(bool troll, int attack) {
		Quiet.Start();
		Swordsman ally = Quiet.Swordsman(0, -2);
		Enemy enemy = Quiet.Place(troll ? Enemies.troll : (Enemy)Enemies.grunt, 0, -1);
		Play.Run("wait 2");
		Assert.Equal(ally, enemy.target);
		Assert.True(ally.health < 100 && (100 - ally.health) % attack == 0);
	}

	[Theory]
	[InlineData(false, "2.2")]
	[InlineData(true, "0.8")]
	public void AKillLeavesOneAttackLoopForTheNextTarget(bool vampire, string seconds) {
		Quiet.Start();
		Swordsman first = Quiet.Swordsman(0, -1.5f);
		Enemy enemy = Quiet.Place(vampire ? Enemies.vampire : (Enemy)Enemies.troll, 0, -1);
		Play.Run("wait 0.1");
		Object.Destroy(first.gameObject);
		Swordsman next = Quiet.Swordsman(0, -1.5f);
		Play.Run("wait " + seconds);
		Assert.Equal(100 - 2 * enemy.attack, next.health);
	}

	[Fact]
	public void CentaurShootsArrows() {
		Quiet.Start();
		Swordsman ally = Quiet.Swordsman(1, -2);
		Quiet.Place(Enemies.centaur, 1, 0);
		Assert.Contains("object CentaurArrow(Clone)", Play.Run("wait 0.2", "show"));
		Play.Run("wait 0.5");
		// One centaur arrow takes 15, from 100 to 85.
		Assert.Equal(85, ally.health);
	}

	[Fact]
	public void ShamanNeverAttacksAndMakesGrunts() {
		Quiet.Start();
		Shaman shaman = Quiet.Place(Enemies.shaman, 2, 1);
		Guards guards = Quiet.Place(((Card_Guards)Field.Slot(1).guardsCard).unit, 2, 0.6f);
		Play.Run("wait 4");
		Assert.Null(Field.Unit<Grunt>(2));
		// Within 4 s the shaman has neither hit the guards (still 150) nor taken a target, and no
		// grunt is out yet; one appears by 4.3 s.
		Assert.Equal(150, guards.health);
		Assert.Null(shaman.target);
		Assert.Contains("sound grunt", Play.Run("wait 0.3"));
		Assert.NotNull(Field.Unit<Grunt>(2));
	}

	[Fact]
	public void SasquatchNeverAttacksAndSmashesTheBase() {
		Quiet.Start();
		Swordsman ally = Quiet.Swordsman(0, -3);
		Sasquatch sasquatch = Quiet.Place(Enemies.sasquatch, 0, -3.3f);
		Play.Run("wait 2.5");
		// The sasquatch passes the ally untouched and costs the base 40 HP.
		Assert.Equal(100, ally.health);
		Assert.False(sasquatch);
		Assert.Contains("text PlayerHPText: 60", Play.Run("show"));
	}

	[Fact]
	public void GnomeFadesStrikesFromStealthAndIsRevealed() {
		Quiet.Start();
		Gnome gnome = Quiet.Place(Enemies.gnome, 1, 1);
		Play.Run("wait 0.7");
		Assert.True(gnome.invisible);
		Assert.Equal(0, gnome.GetComponent<SpriteRenderer>().color.a);
		Swordsman ally = Quiet.Swordsman(1, gnome.transform.position.y - 0.5f);
		Play.Run("wait 0.02");
		Assert.Null(ally.target);
		Play.Run("wait 0.05");
		// The strike from stealth takes 45; it reveals the gnome, which only then becomes the
		// ally's target.
		Assert.Equal(55, ally.health);
		Assert.False(gnome.invisible);
		Assert.Equal(gnome, ally.target);
	}

	[Fact]
	public void VampireDrainsLifeWithABeam() {
		Quiet.Start();
		Swordsman ally = Quiet.Swordsman(2, -2);
		Vampire vampire = Quiet.Place(Enemies.vampire, 2, 0);
		Play.Run("wait 0.05");
		vampire.health = 30;
		Assert.Contains("sound vampire", Play.Run("wait 0.6"));
		Assert.True(vampire.GetComponent<LineRenderer>().enabled);
		// The drain takes 3 from the ally and gives the vampire 3, from 30 to 33.
		Assert.Equal(new[] { 97, 33 }, new[] { ally.health, vampire.health });
	}

	[Fact]
	public void RogueStepsAsAShadowToAnotherLaneWhenHitAfterItsDelay() {
		Quiet.Start();
		Rogue rogue = Quiet.Place(Enemies.rogue, 0, 1);
		Play.Run("wait 1");
		rogue.TakeDamage(10);
		// A hit 1.6 s after the first changes nothing; a hit after that turns the rogue into a
		// shadow, and 1 s later a rogue with 30 health stands in another lane.
		Play.Run("wait 1.6");
		Assert.True(rogue);
		rogue.TakeDamage(10);
		Assert.Contains("object RogueShadow(Clone)", Play.Run("wait 0.1", "show"));
		Assert.False(rogue);
		Play.Run("wait 1");
		Rogue stepped = Object.FindObjectsOfType<Rogue>().Single();
		Assert.NotEqual(0, stepped.lane);
		Assert.Equal(30, stepped.health);
	}
}
