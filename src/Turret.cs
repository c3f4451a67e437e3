/*
 * Runs a stationary building ally that fires on a fixed rate and loses health over time. OnEnable
 * marks it as a building that is ready to fire, and Start sets its stats and schedules Degrade.
 * Attack fires only when fireReady is set. It shows a brief laser through ShotEffect and starts
 * AttackDelay, which re-arms the turret and calls Attack again, forming the firing loop.
 */
using System.Collections;
using UnityEngine;

public class Turret : Ally
{
    private LineRenderer lineRenderer;
    private int degradation;
    private bool fireReady;

    public override void OnEnable()
    {
        base.OnEnable();
        isBuilding = true;
        fireReady = true;
    }

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.TURRET_maxHealth;
        health = maxHealth;
        attack = Balancing.TURRET_attack;
        attackVSbase = 0;
        attackRate = Balancing.TURRET_attackRate;
        range = Balancing.TURRET_range;
        speed = 0f;
        degradation = Balancing.TURRET_degradation;

        buffed = true;

        lineRenderer = GetComponent<LineRenderer>();

        Controller.Instance.SoundPlayer.Hammer();

        // Degrade runs every 2 seconds after a 2 second wait, so the turret wears down even when
        // nothing attacks it.
        InvokeRepeating("Degrade", 2.0f, 2.0f);
    }

    private void Degrade()
    {
        TakeDamage(degradation);
    }

    // ATTACK
    public override void Attack()
    {
        // Attack if we have a target
        if (target && TargetInRange() && fireReady)
        {
            StartCoroutine(ShotEffect());
            target.TakeDamage(attack);

            fireReady = false;
            StartCoroutine(AttackDelay());
        }
        else
        {
            target = null;
            fighting = false;
        }
    }

    private IEnumerator ShotEffect()
    {
        // The casts to Vector2 drop z, so the laser is drawn at z 0.
        lineRenderer.SetPosition(0, (Vector2)transform.position);
        lineRenderer.SetPosition(1, (Vector2)target.transform.position);

        lineRenderer.enabled = true;
        Controller.Instance.SoundPlayer.Laser();

        yield return new WaitForSeconds(0.25f);

        lineRenderer.enabled = false;
    }

    private IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(attackRate);
        fireReady = true;
        Attack();
    }

    public override void TakeDamage(int damage)
    {
        // The bar scale is health over maxHealth; for example, 30 of 120 gives 0.25.
        health -= damage;
        Instantiate(Resources.Load("BuildingDamage"), transform.position, Quaternion.identity);
        Controller.Instance.SoundPlayer.BuildingSmash();
        transform.Find("HealthBar").GetComponent<HealthBar>().SetSize((float)health / maxHealth);
    }

}
