/*
 * Deals one card numbered by Quiet.Deal, plays it into a lane and checks the damage, healing,
 * buffs, traps and delays that follow. Enemies are grunts from the factory at 75 health, and
 * allies are Swordsmen at 100 health with 5 attack. Placing units at set heights lets each test
 * tell the nearest, the far and the other-lane target apart. Health values are read after fixed
 * waits, so each assert counts the hits landed in that time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each card played into a lane of a quiet field, against enemies placed as the factory places them.
/// </summary>
public class CardTests {
	static EnemyFactory Enemies {
		get { return Quiet.Enemies; }
	}

	[Theory]
	[InlineData(0, 5)]
	[InlineData(6, 2)]
	public void MeleeAllyMarchesAndFightsTheNearestEnemy(int card, int attack) {
		Quiet.Start();
		Quiet.Deal(card);
		Grunt near = Quiet.Place(Enemies.grunt, 0, -1.5f);
		Grunt far = Quiet.Place(Enemies.grunt, 0, 0);
		Quiet.PlayCard(0);
		Unit ally = Field.Unit<Ally>(0);
		Assert.Contains("sound swordClash", Play.Run("wait 2"));
		Assert.True(ally.transform.position.y > -3.25f);
		Assert.Equal(near, ally.target);
		Assert.True(near.health < 75 && (75 - near.health) % attack == 0);
		Assert.Equal(75, far.health);
	}

	[Fact]
	public void ArcherShootsArrowsInRange() {
		Quiet.Start();
		Quiet.Deal(1);
		Grunt grunt = Quiet.Place(Enemies.grunt, 2, 0);
		Quiet.PlayCard(2);
		string output = Play.Run("wait 0.5", "show");
		Assert.Contains("object Arrow(Clone)", output);
		Assert.Contains("sound bowShot", output);
		Play.Run("wait 0.5");
		// One arrow takes 15, from 75 to 60.
		Assert.Equal(60, grunt.health);
	}

	[Fact]
	public void BeamHitsEveryUnitInItsLane() {
		Quiet.Start();
		Quiet.Deal(2);
		Grunt enemy = Quiet.Place(Enemies.grunt, 1, 0);
		Grunt otherLane = Quiet.Place(Enemies.grunt, 0, 0);
		Swordsman ally = Quiet.Swordsman(1, -2);
		Play.Run("wait 0.1");
		Quiet.PlayCard(1);
		// The beam deals 35 to every unit in lane 1, the own Swordsman too (100 to 65), and none
		// in lane 0.
		Assert.Equal(new[] { 40, 75, 65 }, new[] { enemy.health, otherLane.health, ally.health });
		Assert.Contains("object Beam(Clone)", Play.Run("show"));
	}

	[Fact]
	public void HealerHealsHurtAlliesAndNeverFights() {
		Quiet.Start();
		Quiet.Deal(3);
		Swordsman hurt = Quiet.Swordsman(0, -2.5f);
		Quiet.Place(Enemies.grunt, 0, -2);
		Play.Run("wait 0.1");
		// Health is lowered after the wait, and one heal brings it from 50 to 60 within 0.1 s.
		hurt.health = 50;
		Quiet.PlayCard(0);
		Assert.Contains("object Healing(Clone)", Play.Run("wait 0.1", "show"));
		Assert.Equal(60, hurt.health);
		Assert.Equal(hurt, Field.Unit<Healer>(0).target);
	}

	[Fact]
	public void WizardFireballBlastsEnemiesNearTheTarget() {
		Quiet.Start();
		Quiet.Deal(4);
		Grunt target = Quiet.Place(Enemies.grunt, 1, -1);
		Grunt near = Quiet.Place(Enemies.grunt, 1, -0.7f);
		Grunt far = Quiet.Place(Enemies.grunt, 1, 0.5f);
		Grunt otherLane = Quiet.Place(Enemies.grunt, 0, -0.8f);
		Quiet.PlayCard(1);
		Assert.Contains("sound fireball", Play.Run("wait 1"));
		// The grunt 0.3 from the target takes the same 15; the one 1.5 away and the one in lane 0
		// keep 75, so the blast radius lies between.
		Assert.Equal(new[] { 65, 65, 75, 75 }, new[] { target.health, near.health, far.health, otherLane.health });
	}

	[Fact]
	public void TrapperStandsStillToLayATrapThatHitsOnce() {
		Quiet.Start();
		Quiet.Deal(5);
		Quiet.PlayCard(2);
		Trapper trapper = Field.Unit<Trapper>(2);
		Play.Run("wait 2.2");
		float y = trapper.transform.position.y;
		// By 2.2 s the trapper has stopped with speed 0; no trap is out at 2.8 s, but one is by
		// 3.2 s.
		Assert.Equal(0, trapper.speed);
		Play.Run("wait 0.6");
		Assert.Equal(y, trapper.transform.position.y);
		Assert.Empty(Object.FindObjectsOfType<Trap>());
		Play.Run("wait 0.4");
		Trap trap = Object.FindObjectsOfType<Trap>().Single();
		Assert.Equal(2, trap.lane);
		Play.Run("wait 1.5");
		Grunt grunt = Quiet.Place(Enemies.grunt, 2, trap.transform.position.y + 0.2f);
		Play.Run("wait 0.1");
		// The trap takes 50 from a grunt 0.2 ahead of it and is then gone, so it hits only once.
		Assert.Equal(25, grunt.health);
		Assert.False(trap);
	}

	[Fact]
	public void TricksterTurnsTheNearestEnemyIntoASheep() {
		Quiet.Start();
		Quiet.Deal(7);
		Grunt near = Quiet.Place(Enemies.grunt, 0, -2);
		Grunt far = Quiet.Place(Enemies.grunt, 0, -1);
		Quiet.PlayCard(0);
		Play.Run("wait 0.1");
		Trickster trickster = Field.Unit<Trickster>(0);
		// Only the nearer grunt is replaced by a sheep; afterwards the trickster moves at 0.25 in
		// the controller's cooldown colour.
		Assert.False(near);
		Assert.True(far);
		Assert.NotNull(Field.Unit<Sheep>(0));
		Assert.Equal(0.25f, trickster.speed);
		Assert.Equal(Controller.Instance.cooldownColor, trickster.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void MagicMissileHitsTheFirstEnemyItTouches() {
		Quiet.Start();
		Quiet.Deal(8);
		Grunt first = Quiet.Place(Enemies.grunt, 1, 0);
		Grunt second = Quiet.Place(Enemies.grunt, 1, 1.5f);
		Quiet.PlayCard(1);
		Play.Run("wait 2.5");
		// The missile takes 35 from the first grunt, leaves the one 1.5 behind at 75, and is gone
		// by 2.5 s.
		Assert.Equal(new[] { 40, 75 }, new[] { first.health, second.health });
		Assert.Empty(Object.FindObjectsOfType<MagicMissile>());
	}

	[Fact]
	public void BlacksmithBuffsAlliesInItsLaneUntilItDies() {
		Quiet.Start();
		Quiet.Deal(9);
		Swordsman ally = Quiet.Swordsman(0, -2);
		Swordsman otherLane = Quiet.Swordsman(1, -2);
		Play.Run("wait 0.1");
		Quiet.PlayCard(0);
		Play.Run("wait 0.1");
		// Attack doubles from 5 to 10 only in the blacksmith's lane, and the attack rate drops by
		// 0.35 / 0.9 ≈ 0.389.
		Assert.Equal(new[] { 10, 5 }, new[] { ally.attack, otherLane.attack });
		Assert.Equal(Balancing.SWORDSMAN_attackRate - 0.35f / 0.9f, ally.attackRate, 4);
		Assert.Equal(Color.green, ally.GetComponent<SpriteRenderer>().color);
		Field.Unit<Blacksmith>(0).health = 0;
		Play.Run("wait 0.1");
		Assert.Equal(5, ally.attack);
		Assert.Equal(Balancing.SWORDSMAN_attackRate, ally.attackRate, 4);
		Assert.False(ally.buffed);
	}

	[Fact]
	public void ChronosphereSpeedsUpDrawingAndDecays() {
		Quiet.Start();
		Quiet.PlayCard(0);
		// The card in CardSlot3 goes to the middle lane and lands at y -2.875.
		Play.Run("click CardSlot3", "click ClickAreaMid", "wait 0.1");
		Chronosphere chronosphere = Field.Unit<Chronosphere>(1);
		Assert.Equal(-2.875f, chronosphere.transform.position.y, 3);
		// Slot 2 takes the shorter delay 2.35 / 0.7 at once; slot 1 keeps 3.3 / 0.7 at first and
		// shows the shorter one after the later wait.
		Assert.Equal(2.35f / 0.7f, Field.Slot(2).drawDelay, 4);
		Assert.Equal(3.3f / 0.7f, Field.Slot(1).drawDelay, 4);
		Play.Run("wait 2");
		// The chronosphere loses health over time on its own, down to 31 about 2.1 s after
		// placing.
		Assert.Equal(31, chronosphere.health);
		Play.Run("wait 3");
		Assert.Equal(2.35f / 0.7f, Field.Slot(1).drawDelay, 4);
		chronosphere.health = 0;
		Play.Run("wait 0.1");
		Assert.Equal(3.3f / 0.7f, Field.Slot(2).drawDelay, 4);
	}

	[Fact]
	public void TurretShootsALaserAndDecays() {
		Quiet.Start();
		Quiet.Deal(10);
		Grunt grunt = Quiet.Place(Enemies.grunt, 0, -0.5f);
		Quiet.PlayCard(0);
		Assert.Contains("sound laser", Play.Run("wait 0.1"));
		Turret turret = Field.Unit<Turret>(0);
		Assert.True(turret.GetComponent<LineRenderer>().enabled);
		// One laser takes 15; once the grunt is destroyed, the turret still loses health, down to
		// 37 within 2 s.
		Assert.Equal(65, grunt.health);
		Object.Destroy(grunt.gameObject);
		Play.Run("wait 2");
		Assert.Equal(37, turret.health);
	}

	[Fact]
	public void KnightStrikesFirstForFiveTimesAndLeavesASwordsman() {
		Quiet.Start();
		Quiet.Deal(11);
		Grunt grunt = Quiet.Place(Enemies.grunt, 0, -1);
		Quiet.PlayCard(0);
		Play.Run("wait 1");
		// The first strike takes 35 and the next only 7 (40 to 33), five times as much.
		Assert.Equal(40, grunt.health);
		Play.Run("wait 0.9");
		Assert.Equal(33, grunt.health);
		Knight knight = Field.Unit<Knight>(0);
		Vector3 at = knight.transform.position;
		knight.health = 0;
		Play.Run("wait 0.05");
		// On death the knight leaves a Swordsman within 0.05 of where it fell.
		Assert.InRange(Vector3.Distance(at, Field.Unit<Swordsman>(0).transform.position), 0, 0.05f);
	}
}
