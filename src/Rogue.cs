/*
 * Enemy melee unit that, once switchRate seconds have passed since Start, answers a hit it
 * survives by moving to a random other lane. It leaves a RogueShadow holding its health and target
 * spot, then destroys itself; only x changes, while y and z are kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rogue : Enemy
{
    public RogueShadow shadow;

    private bool switchReady;

    private float switchRate;

    public override void OnEnable()
    {
        base.OnEnable();
        // OnEnable runs during Instantiate and Start runs later, so health set here can be
        // overwritten by a spawner right after Instantiate without Start resetting it.
        maxHealth = Balancing.ROGUE_maxHealth;
        health = maxHealth;
    }

    public override void Start()
    {
        base.Start();
        attack = Balancing.ROGUE_attack;
        attackVSbase = Balancing.ROGUE_attackVSbase;
        attackRate = Balancing.ROGUE_attackRate;
        range = Balancing.ROGUE_range;
        speed = Balancing.ROGUE_speed;
        switchRate = Balancing.ROGUE_switchRate;
        // Unit.Start set the bar to full; this redraws it from the carried health, so 3 of 8 shows
        // 0.375.
        transform.Find("HealthBar").GetComponent<HealthBar>().SetSize((float)health / maxHealth);
        StartCoroutine(SwitchDelay());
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


    public override void TakeDamage(int damage)
    {
        base.TakeDamage(damage);
        // The health check keeps a dying rogue from escaping as a shadow.
        if(switchReady && health > 0)
        {
            SwitchLane();
        }
    }

    void SwitchLane()
    {
        // This default is always replaced, since newLane is 0, 1 or 2.
        Vector3 newPosition = new Vector3(Controller.Instance.leftSpawn.x, transform.position.y, transform.position.z);
        int newLane = Random.Range(0, 3);
        // Random.Range with ints excludes 3, and the loop rerolls until the lane differs; for
        // example, a rogue in lane 1 rolling 1 and then 2 moves to the right spawn x.
        while(newLane == lane)
        {
            newLane = Random.Range(0, 3);
        }
        switch (newLane)
        {
            case 0:
                newPosition = new Vector3(Controller.Instance.leftSpawn.x, transform.position.y, transform.position.z);
                break;
            case 1:
                newPosition = new Vector3(Controller.Instance.midSpawn.x, transform.position.y, transform.position.z);
                break;
            case 2:
                newPosition = new Vector3(Controller.Instance.rightSpawn.x, transform.position.y, transform.position.z);
                break;
        }
        // The shadow carries the remaining health and the target spot. This object is destroyed
        // right after, and a second hit before it goes switches no more.
        RogueShadow newShadow = Instantiate(shadow, transform.position, Quaternion.identity);
        newShadow.targetPosition = newPosition;
        newShadow.health = health;
        Controller.Instance.SoundPlayer.Swoosh();
        switchReady = false;
        Destroy(gameObject);
    }

    IEnumerator AttackDelay()
    {
        Unit attacked = target;
        yield return new WaitForSeconds(attackRate);
        if (target == attacked) { Attack(); }
    }

    IEnumerator SwitchDelay()
    {
        yield return new WaitForSeconds(switchRate);
        switchReady = true;
    }
}
