/*
 * Projectile that, on reaching its target, spawns an explosion there. It deals its attack to the
 * target and to every other Enemy-tagged unit in the same lane within range of that point.
 */
using UnityEngine;

public class Fireball : Projectile
{
    /// <summary>
    /// Lane used for the splash; the spawner must set it, because Start does not.
    /// </summary>
    public int lane;
    public override void Start()
    {
        if (target)
        {
            if(target.transform.position.y < transform.position.y)
            {
                GetComponent<SpriteRenderer>().flipY = true;
            }

            attack = Balancing.FIREBALL_attack;
            speed = Balancing.FIREBALL_speed;
            range = Balancing.FIREBALL_range;
        }
        else
        {
            Die();
        }
            
    }

    public override void Attack()
    {
        Instantiate(Resources.Load("Explosion"), target.transform.position, Quaternion.identity);
        Vector3 explosionPos = target.transform.position;

        target.TakeDamage(attack);

        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
            // The target is excluded because it was already hit once above.
            if (enemy.GetComponent<Unit>().lane == lane && enemy.GetComponent<Unit>() != target && Vector3.Distance(enemy.transform.position, explosionPos) <= range)
            {
                enemy.GetComponent<Unit>().TakeDamage(attack);
            }
        }

        Die();
    }
}
