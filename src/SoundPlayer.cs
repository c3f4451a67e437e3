/*
 * Plays sound effects through this object's AudioSource and owns the mute toggle in the game
 * scene. Each effect plays its clip at volume times a fixed factor. Most effects keep a
 * next-allowed time, so repeats within a short cooldown are dropped; Loss and Victory have no
 * cooldown. Volume is 0 or 1 and is read from and written to the "volume" PlayerPrefs key that
 * MainMenu also uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundPlayer : MonoBehaviour {

	/// <summary>
	/// Either 0 or 1 after MuteSwitch. At 0, each clip still plays silently and its cooldown still
	/// advances.
	/// </summary>
	public float volume;
	GameObject muteButton;
	public Sprite unMuteSprite;
	public Sprite muteSprite;

	public AudioClip swordClash;
	public AudioClip beam;
	public AudioClip trap;
	public AudioClip bowShot;
	public AudioClip fireball;
	public AudioClip hit;
	public AudioClip loss;
	public AudioClip march;
	public AudioClip troll;
	public AudioClip victory;
	public AudioClip grunt;
	public AudioClip card;
	public AudioClip baseSmash;
	public AudioClip heal;
	public AudioClip sheep;
	public AudioClip gnome;
	public AudioClip vampire;
	public AudioClip buildingSmash;
	public AudioClip laser;
	public AudioClip clock;
	public AudioClip hammer;
	public AudioClip anvil;
	public AudioClip magicMissile;
	public AudioClip cavalry;
	public AudioClip swoosh;
	
	/// <summary>
	/// Earliest Time.time at which each clip may play again. They start at 0, so the first call of
	/// each effect plays.
	/// </summary>
	float swordClashNext;
	float beamNext;
	float trapNext;
	float bowShotNext;
	float fireballNext;
	float hitNext;
	float marchNext;
	float trollNext;
	float gruntNext;
	float cardNext;
	float baseSmashNext;
	float healNext;
	float sheepNext;
	float gnomeNext;
	float vampireNext;
	float buildingSmashNext;
	float laserNext;
	float clockNext;
	float hammerNext;
	float anvilNext;
	float magicMissileNext;
	float cavalryNext;
	float swooshNext;

    /// <summary>
    /// Needs an object named MuteButton with an Image, which UpdateMuteSprite reads.
    /// </summary>
    void Start(){
        volume = PlayerPrefs.GetInt("volume", 1);
        muteButton = GameObject.Find("MuteButton");
		UpdateMuteSprite();
    }

    void UpdateMuteSprite(){
		if (volume == 1f){
			muteButton.GetComponent<Image>().sprite = unMuteSprite;
		}
		else{
			muteButton.GetComponent<Image>().sprite = muteSprite;
		}
	}

	/// <summary>
	/// Flips between 1 and 0, stores the value and swaps the button sprite; only exactly 1 counts
	/// as unmuted.
	/// </summary>
	public void MuteSwitch(){
		if (volume == 1f){
			volume = 0f;
			PlayerPrefs.SetInt("volume", 0);
		}
		else{
			volume = 1f;
			PlayerPrefs.SetInt("volume", 1);
		}
		UpdateMuteSprite();
	}
	
	/// <summary>
	/// For example, a call at 10.0 s plays and sets the next time to 10.75 s, so a call at 10.5 s
	/// is ignored. The 0.3 factor makes this clip quieter than full-volume clips such as Beam.
	/// </summary>
	public void SwordClash(){
		if (Time.time >= swordClashNext){
    		GetComponent<AudioSource>().PlayOneShot(swordClash, volume * 0.3f);
    		swordClashNext = Time.time + 0.75f;
    	}
	}

	public void Beam(){
		if (Time.time >= beamNext){
    		GetComponent<AudioSource>().PlayOneShot(beam, volume);
    		beamNext = Time.time + 0.1f;
    	}
	}
	
	public void Trap(){
		if (Time.time >= trapNext){
    		GetComponent<AudioSource>().PlayOneShot(trap, volume * 0.25f);
    		trapNext = Time.time + 0.1f;
    	}
	}

	public void BowShot(){
		if (Time.time >= bowShotNext){
    		GetComponent<AudioSource>().PlayOneShot(bowShot, volume);
    		bowShotNext = Time.time + 0.1f;
    	}
	}

	public void Fireball(){
		if (Time.time >= fireballNext){
    		GetComponent<AudioSource>().PlayOneShot(fireball, volume * 0.35f);
    		fireballNext = Time.time + 0.5f;
    	}
	}

	public void Hit(){
		if (Time.time >= hitNext){
			GetComponent<AudioSource>().PlayOneShot(hit, volume * 0.35f);
			hitNext = Time.time + 0.25f;
		}
	}

	/// <summary>
	/// No cooldown, so every call plays.
	/// </summary>
	public void Loss(){
		GetComponent<AudioSource>().PlayOneShot(loss, volume * 0.65f);
	}
	
	public void March(){
		if (Time.time >= marchNext){
			GetComponent<AudioSource>().PlayOneShot(march, volume);
			marchNext = Time.time + 0.3f;
		}
	}

	public void Troll(){
		if (Time.time >= trollNext){
			GetComponent<AudioSource>().PlayOneShot(troll, volume);
			trollNext = Time.time + 0.5f;
		}
	}

	public void Victory(){
		GetComponent<AudioSource>().PlayOneShot(victory, volume * 0.3f);
	}

	public void Grunt(){
		if (Time.time >= gruntNext){
			GetComponent<AudioSource>().PlayOneShot(grunt, volume * 0.35f);
			gruntNext = Time.time + 0.5f;
		}
	}

	public void Card(){
		if (Time.time >= cardNext){
			GetComponent<AudioSource>().PlayOneShot(card, volume);
			cardNext = Time.time + 0.1f;
		}
	}

	public void BaseSmash(){
		if (Time.time >= baseSmashNext){
			GetComponent<AudioSource>().PlayOneShot(baseSmash, volume * 0.75f);
			baseSmashNext = Time.time + 0.2f;
		}
	}
	public void Heal(){
		if (Time.time >= healNext){
			GetComponent<AudioSource>().PlayOneShot(heal, volume * 0.25f);
			// The longest cooldown here, 1.5 s, so several heals within that span make a single
			// sound.
			healNext = Time.time + 1.5f;
		}
	}

	public void Sheep(){
		if (Time.time >= sheepNext){
			GetComponent<AudioSource>().PlayOneShot(sheep, volume * 0.25f);
			sheepNext = Time.time + 0.25f;
		}
	}

	public void Gnome(){
		if (Time.time >= gnomeNext){
			GetComponent<AudioSource>().PlayOneShot(gnome, volume * 0.5f);
			gnomeNext = Time.time + 0.2f;
		}
	}

	public void Vampire(){
		if (Time.time >= vampireNext){
			GetComponent<AudioSource>().PlayOneShot(vampire, volume * 0.5f);
			vampireNext = Time.time + 0.5f;
		}
	}

	public void BuildingSmash(){
		if (Time.time >= buildingSmashNext){
			GetComponent<AudioSource>().PlayOneShot(buildingSmash, volume * 0.25f);
			buildingSmashNext = Time.time + 0.5f;
		}
	}

	public void Laser(){
		if (Time.time >= laserNext){
			GetComponent<AudioSource>().PlayOneShot(laser, volume * 0.5f);
			laserNext = Time.time + 0.25f;
		}
	}

	public void Clock(){
		if (Time.time >= clockNext){
			GetComponent<AudioSource>().PlayOneShot(clock, volume * 0.4f);
			clockNext = Time.time + 0.25f;
		}
	}

	public void Hammer(){
		if (Time.time >= hammerNext){
			GetComponent<AudioSource>().PlayOneShot(hammer, volume * 0.35f);
			hammerNext = Time.time + 0.45f;
		}
	}

	public void Anvil(){
		if (Time.time >= anvilNext){
			// Played at 0.15 of volume, the lowest factor in this class.
			GetComponent<AudioSource>().PlayOneShot(anvil, volume * 0.15f);
			anvilNext = Time.time + 0.25f;
		}
	}

	public void MagicMissile(){
		if (Time.time >= magicMissileNext){
			GetComponent<AudioSource>().PlayOneShot(magicMissile, volume * 0.45f);
			magicMissileNext = Time.time + 0.25f;
		}
	}

	public void Cavalry(){
		if (Time.time >= cavalryNext){
			GetComponent<AudioSource>().PlayOneShot(cavalry, volume * 0.65f);
			cavalryNext = Time.time + 0.25f;
		}
	}

	public void Swoosh(){
		if (Time.time >= swooshNext){
			GetComponent<AudioSource>().PlayOneShot(swoosh, volume * 0.5f);
			swooshNext = Time.time + 0.25f;
		}
	}
}
