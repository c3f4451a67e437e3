/*
 * Projectile fired by the Centaur: it flips its sprite when the target is lower, uses the cARROW
 * values from Balancing, and on Attack deals one hit and removes itself.
 */
using UnityEngine;

public class C_Arrow : Projectile
{
    public override void Start()
    {
        if (target)
        {
            if (target.transform.position.y < transform.position.y)
            {
                GetComponent<SpriteRenderer>().flipY = true;
            }

            attack = Balancing.cARROW_attack;
            speed = Balancing.cARROW_speed;
            range = Balancing.cARROW_range;
        }
        else
        {
            Die();
        }
    }

    public override void Attack()
    {
        target.TakeDamage(attack);
        Die();
    }
}
