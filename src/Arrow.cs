/*
 * Projectile aimed at a unit: it flips its sprite when the target is lower, takes its stats from
 * Balancing, and on Attack deals one hit and removes itself.
 */
using UnityEngine;

public class Arrow : Projectile
{
    public override void Start()
    {
        if (target)
        {
            if (target.transform.position.y < transform.position.y)
            {
                GetComponent<SpriteRenderer>().flipY = true;
            }

            attack = Balancing.ARROW_attack;
            speed = Balancing.ARROW_speed;
            range = Balancing.ARROW_range;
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
