/*
 * Card that places the Beam prefab above the chosen lane's spawn point. In the same call, it deals
 * BEAM_attack damage to every Enemy-tagged and every Ally-tagged unit in that lane, then clears
 * the selection and lets Card.Play destroy the card.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Card_Beam : Card
{
    public Beam beam;

    public int attack;

    // Use this for initialization
    void Start()
    {
        // The damage is copied from Balancing when the card starts, so changing the field in the
        // Inspector before Start has no effect.
        attack = Balancing.BEAM_attack;

        title = Texts.BEAM_title;
        description = Texts.BEAM_description;
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Select card
    public void OnMouseDown()
    {
        Select();
    }

    // Play card in lane
    public override void Play(int lane)
    {
        // Spawn
        switch (lane)
        {
            case 0:
                // The beam is drawn 2.9 units above the spawn point and 0.05 to the right, while
                // the damage below does not depend on this position.
                Instantiate(beam, Controller.Instance.leftSpawn + new Vector3(0.05f, 2.9f), Quaternion.identity);
                break;

            case 1:
                Instantiate(beam, Controller.Instance.midSpawn + new Vector3(0.05f, 2.9f), Quaternion.identity);
                break;

            case 2:
                Instantiate(beam, Controller.Instance.rightSpawn + new Vector3(0.05f, 2.9f), Quaternion.identity);
                break;
        }

        // Apply damage to enemy units
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
            // Damage goes to every unit whose lane matches. Range, distance and the invisible flag
            // are not checked, so invisible enemies are hit too.
            if (enemy.GetComponent<Unit>().lane == lane)
            {
                enemy.GetComponent<Unit>().TakeDamage(attack);
            }
        }

        // Apply damage to allied units
        GameObject[] allies = GameObject.FindGameObjectsWithTag("Ally");
        foreach (GameObject ally in allies)
        {
            if (ally.GetComponent<Unit>().lane == lane)
            {
                // Allied units in the same lane take the same damage, so playing a beam costs the
                // player's own units there.
                ally.GetComponent<Unit>().TakeDamage(attack);
            }
        }

        Controller.Instance.selectedCard = null;
        Controller.Instance.UpdateSelectedCardText();
        base.Play(lane);
    }

}
