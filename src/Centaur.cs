/*
 * Ranged enemy that launches a C_Arrow at its target. A ready flag limits it to one arrow per
 * attackRate seconds, and each cooldown calls Attack again to fire once more or drop the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Centaur : Enemy
{
    public C_Arrow arrow;

    private bool arrowReady;

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.CENTAUR_maxHealth;
        health = maxHealth;
        attack = Balancing.CENTAUR_attack;
        attackVSbase = Balancing.CENTAUR_attackVSbase;
        attackRate = Balancing.CENTAUR_attackRate;
        range = Balancing.CENTAUR_range;
        speed = Balancing.CENTAUR_speed;
        arrowReady = true;
    }

    public override void Attack()
    {
        if (target && TargetInRange())
        {
            SpawnArrow();
        }
        else
        {
            target = null;
            fighting = false;
        }
    }

    IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(attackRate);
        arrowReady = true;
        Attack();
    }

    private void SpawnArrow()
    {
        // Calls from Unit.Update during the cooldown find this false and spawn nothing, which
        // keeps a single delay chain running.
        if (arrowReady)
        {
            Controller.Instance.SoundPlayer.BowShot();
            C_Arrow newArrow = Instantiate(arrow, transform.position, Quaternion.identity);
            newArrow.target = target;
            arrowReady = false;
            StartCoroutine(AttackDelay());
        }
    }
}
