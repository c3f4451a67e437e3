/*
 * Ranged ally that shoots an Arrow at its target instead of striking it. A ready flag allows one
 * shot per attackRate seconds, and each cooldown ends by calling Attack again, which either fires
 * once more or drops the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Archer : Ally
{
    public Arrow arrow;

    private bool arrowReady;

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.ARCHER_maxHealth;
        health = maxHealth;
        attack = Balancing.ARCHER_attack;
        attackVSbase = Balancing.ARCHER_attackVSbase;
        attackRate = Balancing.ARCHER_attackRate;
        range = Balancing.ARCHER_range;
        speed = Balancing.ARCHER_speed;
        arrowReady = true;
    }

    public override void Attack()
    {
        if(target && TargetInRange())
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
        // Unit.Update may call Attack while the cooldown runs; this flag makes those calls fire
        // nothing, so only one AttackDelay chain runs at a time.
        if (arrowReady)
        {
            Controller.Instance.SoundPlayer.BowShot();
            Arrow newArrow = Instantiate(arrow, transform.position, Quaternion.identity);
            newArrow.target = target;
            arrowReady = false;
            StartCoroutine(AttackDelay());
        }
    }
}
