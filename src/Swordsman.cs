/*
 * Melee ally, also left behind by a dying Knight. It strikes with a sword sound every attackRate
 * seconds while the target stays in range, and otherwise clears the target and stops fighting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Swordsman : Ally
{
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.SWORDSMAN_maxHealth;
        health = maxHealth;
        attack = Balancing.SWORDSMAN_attack;
        attackVSbase = Balancing.SWORDSMAN_attackVSbase;
        attackRate = Balancing.SWORDSMAN_attackRate;
        range = Balancing.SWORDSMAN_range;
        speed = Balancing.SWORDSMAN_speed;
    }

    public override void Attack()
    {
        if (target && TargetInRange())
        {
            target.TakeDamage(attack);
            Controller.Instance.SoundPlayer.SwordClash();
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
        // The attack repeats only if the target is unchanged, so a leftover delay from a previous
        // target adds no extra hits.
        if (target == attacked) { Attack(); }
    }
}
