using UnityEngine;

public class PlayerBase : MonoBehaviour { // script for player base

    void Start(){}

    void Update(){}

	/// <summary>
	/// An invisible gnome is first made visible and deals its damage 0.15 s later, so it shows
	/// before it disappears.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c){ // if enemy touches base, remove enemy and damage base
		if (c.tag == "Enemy"){
			if (c.GetComponent<Gnome>() != null && c.GetComponent<Unit>().invisible){
				c.GetComponent<Gnome>().TurnVisible();
				StartCoroutine(GnomeDelay(c));
			}
			else{
				Controller.Instance.LosePlayerHP(c.GetComponent<Unit>().attackVSbase);
				c.GetComponent<Unit>().Die();
			}
		}
	}

	System.Collections.IEnumerator GnomeDelay(Collider2D c){
		// The gnome is kept before the wait, as it may be killed during it.
		Unit gnome = c.GetComponent<Unit>();
		yield return new WaitForSeconds(0.15f);
		Controller.Instance.LosePlayerHP(gnome.attackVSbase);
		if (gnome){
			gnome.Die();
		}
	}
}
