/*
 * Enemy that never attacks or seeks targets. It summons a Grunt at its position every attackRate
 * seconds, brightening its tint in three steps during each wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shaman : Enemy
{
    /// <summary>
    /// Base tint components; SpawnDelay divides them by 2.5, 1.75 and 1.25 before restoring them.
    /// </summary>
    readonly float r = 0.6037736f;
    readonly float g = 0.05494944f;
    readonly float b = 0.04841581f;

    public Grunt grunt;

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.SHAMAN_maxHealth;
        health = maxHealth;
        attack = Balancing.SHAMAN_attack;
        attackVSbase = Balancing.SHAMAN_attackVSbase;
        attackRate = Balancing.SHAMAN_attackRate;
        range = Balancing.SHAMAN_range;
        speed = Balancing.SHAMAN_speed;

        StartCoroutine(SpawnDelay());
    }

    public override void Attack() { }

    IEnumerator SpawnDelay()
    {
        GetComponent<SpriteRenderer>().color = new Color(r/2.5f, g/2.5f, b/2.5f, 1);
        // Three waits of attackRate / 3 make one cycle; for example, attackRate 6 gives tint steps
        // at 2 and 4 s and a Grunt at 6 s.
        yield return new WaitForSeconds(attackRate / 3);
        GetComponent<SpriteRenderer>().color = new Color(r / 1.75f, g / 1.75f, b / 1.75f, 1);
        yield return new WaitForSeconds(attackRate / 3);
        GetComponent<SpriteRenderer>().color = new Color(r / 1.25f, g / 1.25f, b / 1.25f, 1);
        yield return new WaitForSeconds(attackRate / 3);
        GetComponent<SpriteRenderer>().color = new Color(r, g, b, 1);
        SpawnGrunt();
    }

    private void SpawnGrunt()
    {
        Instantiate(grunt, transform.position, Quaternion.identity);
        Controller.Instance.SoundPlayer.Grunt();
        // Restarting the delay here keeps the summoning going for as long as the Shaman exists.
        StartCoroutine(SpawnDelay());
    }


    public override void FindTarget()
    {

    }
}
