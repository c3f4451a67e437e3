using System.Collections;
using UnityEngine;

/// <summary>
/// Melee enemy that keeps hitting its target on a fixed delay until the target leaves range or is
/// gone.
/// </summary>
public class Troll : Enemy
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.TROLL_maxHealth;
        health = maxHealth;
        attack = Balancing.TROLL_attack;
        attackVSbase = Balancing.TROLL_attackVSbase;
        attackRate = Balancing.TROLL_attackRate;
        range = Balancing.TROLL_range;
        speed = Balancing.TROLL_speed;
    }

    // ATTACK
    public override void Attack()
    {
        // Attack if we have a target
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

    // Add delay between attacks
    private IEnumerator AttackDelay()
    {
        // Attack and AttackDelay call each other, forming the attack loop; it stops when Attack
        // takes the else branch, or when the target has changed during the wait, since Update
        // starts a new loop for a new target.
        Unit attacked = target;
        yield return new WaitForSeconds(attackRate);
        if (target == attacked) { Attack(); }
    }

}
