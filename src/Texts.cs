/*
 * Holds the fixed strings the game shows: the prompt when no card is chosen, the win and loss
 * banners, and a title and one-line description for each card.
 */
using UnityEngine;

/// <summary>
/// All members are static readonly, so the values are read through the class without an instance.
/// </summary>
public class Texts : MonoBehaviour {
	
	/// <summary>
	/// The \n splits the prompt over two lines.
	/// </summary>
	public static readonly string noCardSelectedText = "Drag a card\ninto a lane!";

	public static readonly string gameWonText = "YOU WON!";
	public static readonly string gameLostText = "YOU LOST!";

	/// <summary>
	/// Cards use a NAME_title and NAME_description pair: an upper-case title and a short phrase.
	/// </summary>
	public static readonly string ARCHER_title = "ARCHER";
	public static readonly string ARCHER_description = "Fires arrows at enemies";

	public static readonly string BEAM_title = "BEAM";
	public static readonly string BEAM_description = "Damages ALL units in a lane";

	public static readonly string BLACKSMITH_title = "BLACKSMITH";
	public static readonly string BLACKSMITH_description = "Buffs attack of allies in lane";

	public static readonly string CHRONOSPHERE_title = "CHRONOSPHERE";
	public static readonly string CHRONOSPHERE_description = "Speeds up card draw while active";

	public static readonly string GUARDS_title = "GUARDS";
	public static readonly string GUARDS_description = "Very tanky, but low damage";

	public static readonly string HEALER_title = "HEALER";
	public static readonly string HEALER_description = "Heals allies, but can't fight";

	public static readonly string KNIGHT_title = "KNIGHT";
	public static readonly string KNIGHT_description = "On death, turns into Swordsman";

	/// <summary>
	/// The title keeps its space, while the field names drop it.
	/// </summary>
	public static readonly string MAGICMISSILE_title = "MAGIC MISSILE";
	public static readonly string MAGICMISSILE_description = "Damages first enemy it hits";

	public static readonly string SWORDSMAN_title = "SWORDSMAN";
	public static readonly string SWORDSMAN_description = "Attacks enemies in melee combat";

	public static readonly string TRAPPER_title = "TRAPPER";
	public static readonly string TRAPPER_description = "Lays traps if not fighting";

	public static readonly string TRICKSTER_title = "TRICKSTER";
	public static readonly string TRICKSTER_description = "Turns enemies into sheep";

	public static readonly string TURRET_title = "TURRET";
	public static readonly string TURRET_description = "Shoots enemies near the base";

	public static readonly string WIZARD_title = "WIZARD";
	public static readonly string WIZARD_description = "Fireballs do area damage";
}
