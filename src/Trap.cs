/*
 * Stationary single-use hazard. Each frame it keeps or searches for the nearest Enemy-tagged unit
 * in its lane within range, and when one is in range it deals attack once and removes itself.
 */
using UnityEngine;

public class Trap : Projectile
{
    /// <summary>
    /// Set by the Trapper that places it; only enemies in this lane are found.
    /// </summary>
    public int lane;

    public override void Start()
    {
        attack = Balancing.TRAP_attack;
        range = Balancing.TRAP_range;
    }

    public override void Update()
    {
        // A held target that has moved out of range triggers a fresh search, which may clear it.
        if (target && TargetInRange())
        {
            Attack();
        }
        else
        {
            FindTarget();
        }
    }

    public override void Attack()
    {
        target.TakeDamage(attack);
        Controller.Instance.SoundPlayer.Trap();
        Die();
    }

    void FindTarget()
    {
        float curClosestDistance = Mathf.Infinity;
        Unit closestEnemy = null;
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject currentUnit in enemies)
        {
            if(currentUnit.GetComponent<Unit>().lane == lane)
            {
                float distToCurrentUnit = Vector3.Distance(currentUnit.transform.position, transform.position);
                if (distToCurrentUnit <= range && distToCurrentUnit < curClosestDistance)
                {
                    closestEnemy = currentUnit.GetComponent<Enemy>();
                    curClosestDistance = distToCurrentUnit;
                }
            }
        }
        target = closestEnemy;
    }
}
