/*
 * Runs an ally that attacks by launching a fireball at its target, passing the fireball its lane.
 * Attack calls SpawnFireball, which fires only when fireReady is set and then starts AttackDelay.
 * After attackRate, AttackDelay re-arms the wizard and calls Attack again, so the loop runs until
 * Attack finds no target in range and clears it.
 */
using System.Collections;
using UnityEngine;

public class Wizard : Ally
{
    public Fireball fireball;
    private bool fireReady;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.WIZARD_maxHealth;
        health = maxHealth;
        attack = Balancing.WIZARD_attack;
        attackVSbase = Balancing.WIZARD_attackVSbase;
        attackRate = Balancing.WIZARD_attackRate;
        range = Balancing.WIZARD_range;
        speed = Balancing.WIZARD_speed;
        fireReady = true;
    }

    // ATTACK
    public override void Attack()
    {
        // Attack if we have a target
        if (target && TargetInRange())
        {
            SpawnFireball();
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
        yield return new WaitForSeconds(attackRate);
        fireReady = true;
        Attack();
    }

    private void SpawnFireball()
    {
        // A call while the delay is pending does nothing, so at most one fireball launches per
        // attackRate.
        if (fireReady)
        {
            Controller.Instance.SoundPlayer.Fireball();
            Fireball currentFireball = Instantiate(fireball, transform.position, Quaternion.identity);
            currentFireball.target = target;
            currentFireball.lane = lane;
            fireReady = false;
            StartCoroutine(AttackDelay());
        }
    }

}
