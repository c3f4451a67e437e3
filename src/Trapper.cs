/*
 * Melee ally that also lays traps on a cycle. After trapRate seconds it halts, waits
 * trapSetupTime, drops a Trap in its lane unless it is fighting, resumes walking, and repeats
 * after trapRate more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trapper : Ally
{
    public Projectile trap;
    /// <summary>
    /// Both are overwritten from Balancing in Start.
    /// </summary>
    public float trapRate;
    public float trapSetupTime;

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.TRAPPER_maxHealth;
        health = maxHealth;
        attack = Balancing.TRAPPER_attack;
        attackVSbase = Balancing.TRAPPER_attackVSbase;
        attackRate = Balancing.TRAPPER_attackRate;
        range = Balancing.TRAPPER_range;
        speed = Balancing.TRAPPER_speed;
        trapRate = Balancing.TRAPPER_trapRate;
        trapSetupTime = Balancing.TRAPPER_trapSetupTime;
        // For example, with rate 5 and setup 1 it halts at 5 s, places a trap at 6 s, and halts
        // again at 11 s.
        Invoke("LayTrap", trapRate);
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
        if (target == attacked) { Attack(); }
    }

    void LayTrap()
    {
        speed = 0;
        StartCoroutine(TrapDelay());
    }

    IEnumerator TrapDelay()
    {
        yield return new WaitForSeconds(trapSetupTime);
        if (!fighting)
        {
            Trap newTrap = Instantiate(trap, transform.position, Quaternion.identity).GetComponent<Trap>();
            newTrap.lane = lane;
        }
        // Speed is reset to the Balancing value, not to the value before the halt, so any speed
        // change made in the meantime is replaced.
        speed = Balancing.TRAPPER_speed;
        yield return new WaitForSeconds(trapRate);
        LayTrap();
    }
}
