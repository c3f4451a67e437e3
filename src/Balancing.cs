/*
 * Holds the game's tuning numbers as static fields, so any script can read them without a
 * reference to this component. Most values are fixed at static initialization. A few are plain
 * statics that OnEnable fills in: the enemy spawn delay for the player's saved rank, and the
 * totals of the card and enemy occurrence tables. Those fields keep their default or zero values
 * until a Balancing component has been enabled once. Times and rates are divided by a SPEED
 * constant and movement speeds are multiplied by one, so each SPEED value scales a whole group of
 * stats at once.
 */
using UnityEngine;

public class Balancing : MonoBehaviour
{
    private void OnEnable()
    {

        // The stored rank defaults to 1 and is shifted to a zero-based index. For example, rank 1
        // reads index 0, which is 4.0 / 0.7 ≈ 5.71, and rank 25 reads index 24, which is 0.9 / 0.7
        // ≈ 1.29. The stored rank has to be between 1 and 25, the length of the table.
        enemySpawnDelay = enemySpawnDelays[PlayerPrefs.GetInt("rank", 1) - 1];
        // Both totals are reset before summing, so enabling the component again does not add the
        // tables on top of the earlier totals.
        cardOccuranceSum = 0;
        enemyOccuranceSum = 0;
        // With the current values, the card loop gives 6700 and the enemy loop gives 3350.
        for(int i = 0; i < cardOccurances.Length; i++)
        {
            cardOccuranceSum += cardOccurances[i];
        }
        for(int i = 0; i < enemyOccurances.Length; i++)
        {
            enemyOccuranceSum += enemyOccurances[i];
        }
    }

    // Base stats
    public static readonly float SPEED_spawn = 0.7f;
    /// <summary>
    /// Speeds are multiplied by SPEED_move, so a unit with a base of 1.0 moves at 0.7.
    /// </summary>
    public static readonly float SPEED_move = 0.7f;
    public static readonly float SPEED_attack = 0.9f;
    public static readonly int playerBaseHPmax = 100;
    public static readonly int enemyBaseHPmax = 100;
    /// <summary>
    /// Static initializers run in the order they are written, so SPEED_spawn must stay above every
    /// field that divides by it. If it came later, it would still be 0 at that point and the result
    /// would be Infinity. Here the value is 3.3 / 0.7 ≈ 4.71.
    /// </summary>
    public static readonly float cardDrawDelay = 3.3f / SPEED_spawn;
    public static readonly float militiaSpawnDelay = 3.5f / SPEED_spawn;

    /// <summary>
    /// Until OnEnable runs, this holds 2.2 / 0.7 ≈ 3.14, which is the same as the rank 10 entry.
    /// After that, it is replaced with the entry for the saved rank.
    /// </summary>
    public static float enemySpawnDelay = 2.2f / SPEED_spawn;
    /// <summary>
    /// Indexed by rank minus one. Each entry is divided by SPEED_spawn, so lowering SPEED_spawn
    /// makes every rank's delay longer.
    /// </summary>
    public static float[] enemySpawnDelays =
    {
        4.0f / SPEED_spawn, // Rank 1
        3.8f / SPEED_spawn, // Rank 2
        3.6f / SPEED_spawn, // Rank 3
        3.4f / SPEED_spawn, // Rank 4
        3.2f / SPEED_spawn, // Rank 5
        3.0f / SPEED_spawn, // Rank 6
        2.8f / SPEED_spawn, // Rank 7
        2.6f / SPEED_spawn, // Rank 8
        2.4f / SPEED_spawn, // Rank 9
        2.2f / SPEED_spawn, // Rank 10
        2.1f / SPEED_spawn, // Rank 11
        2.0f / SPEED_spawn, // Rank 12
        1.9f / SPEED_spawn, // Rank 13
        1.8f / SPEED_spawn, // Rank 14
        1.7f / SPEED_spawn, // Rank 15
        1.6f / SPEED_spawn, // Rank 16
        1.5f / SPEED_spawn, // Rank 17
        1.4f / SPEED_spawn, // Rank 18
        1.3f / SPEED_spawn, // Rank 19
        1.2f / SPEED_spawn, // Rank 20
        1.15f / SPEED_spawn, // Rank 21
        1.1f / SPEED_spawn, // Rank 22
        1.05f / SPEED_spawn, // Rank 23
        1.0f / SPEED_spawn, // Rank 24
        0.9f / SPEED_spawn // Rank 25
    };

    // Archer
    public static readonly int ARCHER_maxHealth = 25;
    public static readonly int ARCHER_attack = 0;
    public static readonly int ARCHER_attackVSbase = 10;
    /// <summary>
    /// Attack rates are divided by SPEED_attack, so raising SPEED_attack makes every such value
    /// smaller. Here it is 1.0 / 0.9 ≈ 1.11.
    /// </summary>
    public static readonly float ARCHER_attackRate = 1.0f / SPEED_attack;
    public static readonly float ARCHER_range = 3.0f;
    public static readonly float ARCHER_speed = 1.0f * SPEED_move;
    // #Arrow
    public static readonly float ARROW_speed = 5.0f * SPEED_move;
    public static readonly int ARROW_attack = 15;
    public static readonly float ARROW_range = 0.5f;

    // Blacksmith
    public static readonly int BLACKSMITH_maxHealth = 50;
    public static readonly int BLACKSMITH_attack = 1;
    public static readonly int BLACKSMITH_attackVSbase = 10;
    public static readonly float BLACKSMITH_attackRate = 1.5f / SPEED_attack;
    public static readonly float BLACKSMITH_range = 0.75f;
    public static readonly float BLACKSMITH_speed = 0.35f * SPEED_move;
    // # buff for allied units within range
    public static readonly int BLACKSMITH_attackBuff = 5;
    /// <summary>
    /// 0.35 / 0.9 ≈ 0.389, compared with the Blacksmith's own 1.5 / 0.9 ≈ 1.67.
    /// </summary>
    public static readonly float BLACKSMITH_attackRateBuff = 0.35f / SPEED_attack; // resulting attack rate

    // Guards
    public static readonly int GUARDS_maxHealth = 150;
    public static readonly int GUARDS_attack = 2;
    public static readonly int GUARDS_attackVSbase = 10;
    public static readonly float GUARDS_attackRate = 1.0f / SPEED_attack;
    public static readonly float GUARDS_range = 0.75f;
    public static readonly float GUARDS_speed = 0.75f * SPEED_move;

    // Healer
    public static readonly int HEALER_maxHealth = 10;
    public static readonly int HEALER_attack = 10; // heal strength
    public static readonly int HEALER_attackVSbase = 1; // heal strength for base
    public static readonly float HEALER_attackRate = 1.0f / SPEED_attack; // heal rate
    public static readonly float HEALER_range = 1.5f; // heal range
    public static readonly float HEALER_speed = 1.4f * SPEED_move;

    // Knight
    public static readonly int KNIGHT_maxHealth = 30;
    public static readonly int KNIGHT_attack = 7;
    public static readonly int KNIGHT_attackVSbase = 15;
    public static readonly float KNIGHT_attackRate = 0.8f / SPEED_attack;
    public static readonly float KNIGHT_range = 0.75f;
    public static readonly float KNIGHT_speed = 2.0f * SPEED_move;
    public static readonly int KNIGHT_firstAttackFactor = 5;

    // Militia
    public static readonly int MILITIA_maxHealth = 50;
    public static readonly int MILITIA_attack = 2;
    public static readonly int MILITIA_attackVSbase = 3;
    public static readonly float MILITIA_attackRate = 1.1f / SPEED_attack;
    public static readonly float MILITIA_range = 0.75f;
    public static readonly float MILITIA_speed = 0.8f * SPEED_move;

    // Swordsman
    public static readonly int SWORDSMAN_maxHealth = 100;
    public static readonly int SWORDSMAN_attack = 5;
    public static readonly int SWORDSMAN_attackVSbase = 5;
    public static readonly float SWORDSMAN_attackRate = 1.0f / SPEED_attack;
    public static readonly float SWORDSMAN_range = 0.75f;
    public static readonly float SWORDSMAN_speed = 1.0f * SPEED_move;

    // Trapper
    public static readonly int TRAPPER_maxHealth = 20;
    public static readonly int TRAPPER_attack = 1;
    public static readonly int TRAPPER_attackVSbase = 2;
    public static readonly float TRAPPER_attackRate = 1.0f / SPEED_attack;
    public static readonly float TRAPPER_range = 0.75f;
    public static readonly float TRAPPER_speed = 1.0f * SPEED_move;
    /// <summary>
    /// The trap rate and trap setup time are not scaled by any SPEED constant, so changing
    /// SPEED_attack leaves them as they are.
    /// </summary>
    public static readonly float TRAPPER_trapRate = 2f;
    public static readonly float TRAPPER_trapSetupTime = 1f;
    public static readonly int TRAP_attack = 50;
    // # trap is described by damage and range

    public static readonly float TRAP_range = 0.25f;





    // Trickster
    public static readonly int TRICKSTER_maxHealth = 20;
    public static readonly int TRICKSTER_attack = 0;
    public static readonly int TRICKSTER_attackVSbase = 5;
    /// <summary>
    /// 5 / 0.9 ≈ 5.56, the largest attack rate value among the player units.
    /// </summary>
    public static readonly float TRICKSTER_attackRate = 5f / SPEED_attack;
    public static readonly float TRICKSTER_range = 2f;
    public static readonly float TRICKSTER_speed = 0.85f * SPEED_move;
    public static readonly int SHEEP_maxHealth = 20;
    public static readonly int SHEEP_attack = 2;
    public static readonly int SHEEP_attackVSbase = 1;
    /// <summary>
    /// Unlike the other attack rates, this one is not divided by SPEED_attack, so it stays at 0.65
    /// when SPEED_attack changes.
    /// </summary>
    public static readonly float SHEEP_attackRate = 0.65f;
    public static readonly float SHEEP_range = 0.75f;
    public static readonly float SHEEP_speed = 1.9f * SPEED_move;

    // Wizard
    public static readonly int WIZARD_maxHealth = 20;
    public static readonly int WIZARD_attack = 0;
    public static readonly int WIZARD_attackVSbase = 5;
    public static readonly float WIZARD_attackRate = 1.0f / SPEED_attack;
    public static readonly float WIZARD_range = 2.5f;
    public static readonly float WIZARD_speed = 1.0f * SPEED_move;
    // #Fireball
    public static readonly float FIREBALL_speed = 3.0f * SPEED_move;
    public static readonly int FIREBALL_attack = 10;
    public static readonly float FIREBALL_range = 0.5f;

    // Chronosphere
    public static readonly int CHRONOSPHERE_maxHealth = 35;
    public static readonly int CHRONOSPHERE_degradation = 4;
    /// <summary>
    /// 2.35 / 0.7 ≈ 3.36, compared with cardDrawDelay at 3.3 / 0.7 ≈ 4.71.
    /// </summary>
    public static readonly float CHRONOSPHERE_buffedDraw = 2.35f / SPEED_spawn; // Related to -75% chosphere hp from cardDrawDelay, but added shorted

    // Turret
    public static readonly int TURRET_maxHealth = 40;
    public static readonly int TURRET_degradation = 3;
    public static readonly int TURRET_attack = 10;
    public static readonly float TURRET_range = 3.0f;
    public static readonly float TURRET_attackRate = 1.1f / SPEED_attack;

    // Beam
    public static readonly int BEAM_attack = 35;

    // MagicMissile
    public static readonly int MAGICMISSILE_attack = 35;
    public static readonly float MAGICMISSILE_speed = 5.0f * SPEED_move;
    /// <summary>
    /// A range of 0, unlike the 0.5 of the arrow and fireball projectiles.
    /// </summary>
    public static readonly float MAGICMISSILE_range = 0;


    // Enemy stats

    // Centaur
    public static readonly int CENTAUR_maxHealth = 40;
    public static readonly int CENTAUR_attack = 0;
    public static readonly int CENTAUR_attackVSbase = 15;
    public static readonly float CENTAUR_attackRate = 1.0f / SPEED_attack;
    public static readonly float CENTAUR_range = 2.5f;
    public static readonly float CENTAUR_speed = 1.0f * SPEED_move;
    // #CentaurArrow
    public static readonly float cARROW_speed = 7.0f * SPEED_move;
    public static readonly int cARROW_attack = 15;
    public static readonly float cARROW_range = 0.5f;

    // Gnome
    public static readonly int GNOME_maxHealth = 60;
    public static readonly int GNOME_attack = 5;
    public static readonly int GNOME_attackVSbase = 3;
    public static readonly float GNOME_attackRate = 0.55f / SPEED_attack;
    public static readonly float GNOME_range = 0.75f;
    public static readonly float GNOME_speed = 1.55f * SPEED_move;
    // #Wildfire
    public static readonly int GNOME_stealthAttack = 45;

    // Grunt
    public static readonly int GRUNT_maxHealth = 75;
    public static readonly int GRUNT_attack = 8;
    public static readonly int GRUNT_attackVSbase = 5;
    public static readonly float GRUNT_attackRate = 0.8f / SPEED_attack;
    public static readonly float GRUNT_range = 0.75f;
    public static readonly float GRUNT_speed = 1.25f * SPEED_move;

    // Rogue
    public static readonly int ROGUE_maxHealth = 50;
    public static readonly int ROGUE_attack = 10;
    public static readonly int ROGUE_attackVSbase = 5;
    public static readonly float ROGUE_attackRate = 0.9f / SPEED_attack;
    public static readonly float ROGUE_range = 0.75f;
    public static readonly float ROGUE_speed = 1.35f * SPEED_move;
    /// <summary>
    /// Not scaled by any SPEED constant, while SHADOW_speed below is 5 * 0.7 = 3.5.
    /// </summary>
    public static readonly float ROGUE_switchRate = 2.5f;
    public static readonly float SHADOW_speed = 5f * SPEED_move; // # Shadow Step, randomize movement, visible when moving

    // Sasquatch
    public static readonly int SASQUATCH_maxHealth = 300;
    public static readonly int SASQUATCH_attack = 0;
    public static readonly int SASQUATCH_attackVSbase = 40;
    public static readonly float SASQUATCH_attackRate = 0.8f / SPEED_attack;
    public static readonly float SASQUATCH_range = 0.75f;
    /// <summary>
    /// 0.3 * 0.7 = 0.21, the slowest movement speed in this table.
    /// </summary>
    public static readonly float SASQUATCH_speed = 0.3f * SPEED_move;

    // Shaman
    public static readonly int SHAMAN_maxHealth = 25;
    public static readonly int SHAMAN_attack = 0;
    public static readonly int SHAMAN_attackVSbase = 2;
    public static readonly float SHAMAN_attackRate = 3.75f / SPEED_attack;
    public static readonly float SHAMAN_range = 0.75f;
    public static readonly float SHAMAN_speed = 0.35f * SPEED_move;

    // Troll
    public static readonly int TROLL_maxHealth = 150;
    public static readonly int TROLL_attack = 5;
    public static readonly int TROLL_attackVSbase = 20;
    public static readonly float TROLL_attackRate = 1.3f / SPEED_attack;
    public static readonly float TROLL_range = 0.75f;
    public static readonly float TROLL_speed = 0.6f * SPEED_move;

    // Vampire
    public static readonly int VAMPIRE_maxHealth = 45;
    public static readonly int VAMPIRE_attack = 3;
    public static readonly int VAMPIRE_attackVSbase = 10;
    public static readonly float VAMPIRE_attackRate = 0.5f / SPEED_attack;
    public static readonly float VAMPIRE_range = 1.5f;
    public static readonly float VAMPIRE_speed = 0.85f * SPEED_move;

    // Card occurances
    public static readonly int SWORDSMAN_occ = 800;
    public static readonly int ARCHER_occ = 950;
    public static readonly int BEAM_occ = 500;
    public static readonly int HEALER_occ = 350;
    public static readonly int WIZARD_occ = 750;
    public static readonly int TRAPPER_occ = 350;
    public static readonly int GUARDS_occ = 500;
    public static readonly int TRICKSTER_occ = 550;
    public static readonly int MAGICMISSILE_occ = 550;
    public static readonly int BLACKSMITH_occ = 350;
    public static readonly int BUILDING_occ = 650;
    public static readonly int KNIGHT_occ = 400;
    /// <summary>
    /// The array copies the values of the _occ fields above, which works only because those fields
    /// are declared first. Each position stands for one card kind, so reordering entries changes
    /// which card each weight belongs to. For example, Archer's 950 is about 14% of the 6700 total.
    /// </summary>
    public static readonly int[] cardOccurances =
    {
        SWORDSMAN_occ,
        ARCHER_occ,
        BEAM_occ,
        HEALER_occ,
        WIZARD_occ,
        TRAPPER_occ,
        GUARDS_occ,
        TRICKSTER_occ,
        MAGICMISSILE_occ,
        BLACKSMITH_occ,
        BUILDING_occ,
        KNIGHT_occ
    };

    /// <summary>
    /// Stays 0 until OnEnable sums cardOccurances.
    /// </summary>
    public static int cardOccuranceSum;

    // Enemy occurances
    public static readonly int GRUNT_occ = 850;
    public static readonly int CENTAUR_occ = 750;
    public static readonly int TROLL_occ = 450;
    public static readonly int SHAMAN_occ = 300;
    public static readonly int SASQUATCH_occ = 150;
    public static readonly int GNOME_occ = 280;
    public static readonly int VAMPIRE_occ = 270;
    public static readonly int ROGUE_occ = 300;
    /// <summary>
    /// Built the same way as cardOccurances. Out of the 3350 total, Grunt's 850 is about 25% and
    /// Sasquatch's 150 about 4.5%.
    /// </summary>
    public static readonly int[] enemyOccurances =
    {
        GRUNT_occ,
        CENTAUR_occ,
        TROLL_occ,
        SHAMAN_occ,
        SASQUATCH_occ,
        GNOME_occ,
        VAMPIRE_occ,
        ROGUE_occ
    };

    /// <summary>
    /// Stays 0 until OnEnable sums enemyOccurances.
    /// </summary>
    public static int enemyOccuranceSum;
}
