/*
 * Melee ally that strikes its target with a sword sound every attackRate seconds while it stays in
 * range, and drops the target and stops fighting once it is gone or out of reach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Guards : Ally
{
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.GUARDS_maxHealth;
        health = maxHealth;
        attack = Balancing.GUARDS_attack;
        attackVSbase = Balancing.GUARDS_attackVSbase;
        attackRate = Balancing.GUARDS_attackRate;
        range = Balancing.GUARDS_range;
        speed = Balancing.GUARDS_speed;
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
        // Compares against the target captured before waiting, so a delay left from an earlier
        // target cannot start a second loop.
        if (target == attacked) { Attack(); }
    }
}
