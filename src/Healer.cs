/*
 * Support ally that heals instead of fighting. It targets the nearest damaged, non-building Ally
 * in its lane and within range, restores attack health every attackRate seconds, and drops the
 * target once it is full or out of reach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Healer : Ally
{
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.HEALER_maxHealth;
        health = maxHealth;
        attack = Balancing.HEALER_attack;
        attackVSbase = Balancing.HEALER_attackVSbase;
        attackRate = Balancing.HEALER_attackRate;
        range = Balancing.HEALER_range;
        speed = Balancing.HEALER_speed;
    }

    public override void Attack()
    {
        // Reaching full health ends the healing, so the next FindTarget can pick another wounded
        // ally.
        if(target && TargetInRange() && target.health < target.maxHealth)
        {
            target.GainHealth(attack);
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

    public override void FindTarget()
    {
        float curClosestDistance = Mathf.Infinity;
        Unit closestAlly = null;
        GameObject[] allies = GameObject.FindGameObjectsWithTag("Ally");
        foreach (GameObject currentUnit in allies)
        {
            // Excludes itself, allies at full health, and buildings such as the Chronosphere.
            if(currentUnit.GetComponent<Unit>().lane == lane && currentUnit.GetComponent<Ally>() != this && currentUnit.GetComponent<Unit>().health < currentUnit.GetComponent<Unit>().maxHealth && !currentUnit.GetComponent<Unit>().isBuilding)
            {
                float distToCurrentUnit = Vector3.Distance(currentUnit.transform.position, transform.position);
                // Strict less-than keeps the first of two equally distant allies; if none
                // qualifies, the target becomes null and Unit.Update keeps the healer walking.
                if (distToCurrentUnit <= range && distToCurrentUnit < curClosestDistance)
                {
                    closestAlly = currentUnit.GetComponent<Ally>();
                    curClosestDistance = distToCurrentUnit;
                }
            }
        }
        target = closestAlly;
    }
}
