/*
 * Enemy that fades out over about 0.6 s after spawning, then stays invisible with its health bar
 * hidden. Its first attack while invisible or still fading deals stealthAttack and reveals it for
 * good, since nothing restarts the fade. Being hit also reveals it, and from then on it fights as
 * a plain melee unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gnome : Enemy
{
    private int stealthAttack;

    private bool fading;

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.GNOME_maxHealth;
        health = maxHealth;
        attack = Balancing.GNOME_attack;
        attackVSbase = Balancing.GNOME_attackVSbase;
        attackRate = Balancing.GNOME_attackRate;
        range = Balancing.GNOME_range;
        speed = Balancing.GNOME_speed;
        stealthAttack = Balancing.GNOME_stealthAttack;
        fading = false;
        StartCoroutine(FadeInvisible());
    }

    public override void Attack()
    {
        if (target && TargetInRange())
        {
            if (invisible || fading)
            {
                if(fading)
                {
                    // Ends the fade coroutine so it cannot set invisible later; this also stops
                    // any other coroutine this gnome is running.
                    StopAllCoroutines();
                }
                target.TakeDamage(stealthAttack);
                TurnVisible();
                Controller.Instance.SoundPlayer.Gnome();
                StartCoroutine(AttackDelay());
            }
            else
            {
                target.TakeDamage(attack);
                StartCoroutine(AttackDelay());
            }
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
        // Being hit reveals the gnome, also while it fades.
        if(invisible || fading)
        {
            TurnVisible();
        }
    }

    IEnumerator AttackDelay()
    {
        Unit attacked = target;
        yield return new WaitForSeconds(attackRate);
        // The chain continues only while the same target is held; a changed or cleared target ends
        // it.
        if (target == attacked) { Attack(); }
    }

    IEnumerator FadeInvisible()
    {
        fading = true;
        Controller.Instance.SoundPlayer.Gnome();
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        Color temp;
        // Alpha is divided by 1, then 2, then 3, so a starting alpha of 1 goes to 1, 0.5 and about
        // 0.17 before being set to 0.
        for (int i = 1; i < 4; i++)
        {
            temp = renderer.color;
            temp.a /= i;
            renderer.color = temp;
            yield return new WaitForSeconds(.2f);
            // TurnVisible ends the fade.
            if (!fading) { yield break; }
        }
        temp = renderer.color;
        temp.a = 0;
        renderer.color = temp;
        // Scaling the health bar to zero hides it, and TurnVisible puts the scale back.
        transform.Find("HealthBar").GetComponent<HealthBar>().transform.localScale = new Vector3(0, 0, 0);
        fading = false;
        invisible = true;
    }

    public void TurnVisible()
    {
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        Color temp = renderer.color;
        temp.a = 1;
        renderer.color = temp;
        transform.Find("HealthBar").GetComponent<HealthBar>().transform.localScale = new Vector3(.15f, .15f, 1);
        invisible = false;
        fading = false;
    }
}
