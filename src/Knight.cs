/*
 * Cavalry ally whose first hit deals attack times firstAttackFactor and whose later hits are
 * normal. When it dies, it leaves a Swordsman at its position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Knight : Ally
{
    public Swordsman swordsman;

    private int firstAttackFactor;

    private bool firstAttackDone;

    public override void OnEnable()
    {
        base.OnEnable();
        // Set in OnEnable, before Start, so Unit.Start skips the march sound; Knight.Start plays
        // the cavalry sound instead.
        isCavalry = true;
    }

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.KNIGHT_maxHealth;
        health = maxHealth;
        attack = Balancing.KNIGHT_attack;
        attackVSbase = Balancing.KNIGHT_attackVSbase;
        attackRate = Balancing.KNIGHT_attackRate;
        range = Balancing.KNIGHT_range;
        speed = Balancing.KNIGHT_speed;
        firstAttackFactor = Balancing.KNIGHT_firstAttackFactor;
        Controller.Instance.SoundPlayer.Cavalry();
    }

    public override void Attack()
    {
        if (target && TargetInRange())
        {
            // The flag is never reset, so the bonus applies to the knight's first hit only, not
            // once per target; for example, attack 4 and factor 3 give 12, then 4.
            if (!firstAttackDone)
            {
                target.TakeDamage(attack * firstAttackFactor);
                firstAttackDone = true;
            }
            else
            {
                target.TakeDamage(attack);
            }
            Controller.Instance.SoundPlayer.SwordClash();
            StartCoroutine(AttackDelay());
        }
        else
        {
            target = null;
            fighting = false;
        }
    }

    public override void Die()
    {
        // The Swordsman takes its lane from its x position in Unit.OnEnable.
        Instantiate(swordsman, transform.position, Quaternion.identity);
        base.Die();
    }

    IEnumerator AttackDelay()
    {
        Unit attacked = target;
        yield return new WaitForSeconds(attackRate);
        if (target == attacked) { Attack(); }
    }
}
