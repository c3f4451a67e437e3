/*
 * Enemy with no attack of its own: Attack drops any target at once, so it deals no damage through
 * Attack and Unit.Update sends it walking again.
 */
using UnityEngine;

public class Sasquatch : Enemy
{
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.SASQUATCH_maxHealth;
        health = maxHealth;
        attack = Balancing.SASQUATCH_attack;
        attackVSbase = Balancing.SASQUATCH_attackVSbase;
        attackRate = Balancing.SASQUATCH_attackRate;
        range = Balancing.SASQUATCH_range;
        speed = Balancing.SASQUATCH_speed;
    }

    public override void Attack()
    {
        target = null;
        fighting = false;
    }
}
