/*
 * Melee ally that strikes its target with a sword sound every attackRate seconds while it stays in
 * range, and otherwise clears the target and stops fighting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Militia : Ally
{
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.MILITIA_maxHealth;
        health = maxHealth;
        attack = Balancing.MILITIA_attack;
        attackVSbase = Balancing.MILITIA_attackVSbase;
        attackRate = Balancing.MILITIA_attackRate;
        range = Balancing.MILITIA_range;
        speed = Balancing.MILITIA_speed;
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
        // A destroyed target still equals the captured reference, so Attack runs once more, fails
        // its check and clears the target.
        if (target == attacked) { Attack(); }
    }
}
