/*
 * Melee ally that, once at Start, buffs every other unbuffed Ally in its lane with extra attack
 * and a shorter attack interval, tinting them green, and undoes the buff when it dies. The buffed
 * set is fixed at Start, so allies arriving later get nothing, and only those still alive are
 * restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blacksmith : Ally
{
    /// <summary>
    /// Units buffed at Start; EndAttackBuff walks this list to take back exactly the amounts that
    /// were added.
    /// </summary>
    List<Unit> buffedAllies;

    private int attackBuff;
    private float attackRateBuff;

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.BLACKSMITH_maxHealth;
        health = maxHealth;
        attack = Balancing.BLACKSMITH_attack;
        attackVSbase = Balancing.BLACKSMITH_attackVSbase;
        attackRate = Balancing.BLACKSMITH_attackRate;
        range = Balancing.BLACKSMITH_range;
        speed = Balancing.BLACKSMITH_speed;
        attackBuff = Balancing.BLACKSMITH_attackBuff;
        attackRateBuff = Balancing.BLACKSMITH_attackRateBuff;
        AddAttackBuff();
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
        // A delay whose target was replaced during the wait stops here, so one Blacksmith never
        // runs two attack chains.
        if (target == attacked) { Attack(); }
    }

    public override void Die()
    {
        EndAttackBuff();
        Destroy(gameObject);
    }

    public void AddAttackBuff()
    {
        Controller.Instance.SoundPlayer.Anvil();
        buffedAllies = FindUnbuffedAlliesInMyLane();
        foreach (Unit unit in buffedAllies)
        {
            unit.attack += attackBuff;
            // Subtracting shortens the wait between hits; for example, a rate of 1.0 with a buff
            // of 0.2 gives 0.8 s.
            unit.attackRate -= attackRateBuff;
            unit.GetComponent<SpriteRenderer>().color = Color.green;
            unit.buffed = true;
        }
    }

    public void EndAttackBuff()
    {
        foreach (Unit unit in buffedAllies)
        {
            // Destroyed allies test false and are skipped.
            if (unit)
            {
                unit.attack -= attackBuff;
                unit.attackRate += attackRateBuff;
                unit.GetComponent<SpriteRenderer>().color = Color.white;
                unit.buffed = false;
            }
        }
    }

    private List<Unit> FindUnbuffedAlliesInMyLane()
    {
        var buffable = new List<Unit>();
        Ally[] allies = FindObjectsOfType<Ally>();
        foreach (Unit ally in allies)
        {
            // The buffed flag keeps two Blacksmiths from stacking on one ally; the Blacksmith
            // itself is excluded and is never marked.
            if(this.lane == ally.lane && !ally.buffed && ally != GetComponent<Unit>())
            {
                buffable.Add(ally);
            }
        }
        return buffable;
    }
}
