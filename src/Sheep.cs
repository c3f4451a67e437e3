/*
 * Melee enemy that hits its target every attackRate seconds while it is in range, with no sound of
 * its own, and drops the target and stops fighting once it is gone or out of reach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sheep : Enemy
{
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.SHEEP_maxHealth;
        health = maxHealth;
        attack = Balancing.SHEEP_attack;
        attackVSbase = Balancing.SHEEP_attackVSbase;
        attackRate = Balancing.SHEEP_attackRate;
        range = Balancing.SHEEP_range;
        speed = Balancing.SHEEP_speed;
    }

    public override void Attack()
    {
        if (target && TargetInRange())
        {
            target.TakeDamage(attack);
            StartCoroutine(AttackDelay());
        }
        else
        {
            target = null;
            fighting = false;
        }
    }

    IEnumerator AttackDelay()
    {
        Unit attacked = target;
        yield return new WaitForSeconds(attackRate);
        // If the target changed during the wait, this chain ends and the attack loop for the new
        // target carries on alone.
        if (target == attacked) { Attack(); }
    }
}
