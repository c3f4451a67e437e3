using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy that drains life with a visible beam, healing itself by the damage dealt.
/// </summary>
public class Vampire : Enemy
{
    private LineRenderer lineRenderer;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.VAMPIRE_maxHealth;
        health = maxHealth;
        attack = Balancing.VAMPIRE_attack;
        attackVSbase = Balancing.VAMPIRE_attackVSbase;
        attackRate = Balancing.VAMPIRE_attackRate;
        range = Balancing.VAMPIRE_range;
        speed = Balancing.VAMPIRE_speed;
        lineRenderer = GetComponent<LineRenderer>();
    }

    public override void Update()
    {
        base.Update();
        // The beam end points follow both units every frame while a target exists, and the beam is
        // hidden once there is none.
        if (target)
        {
            lineRenderer.SetPosition(0, (Vector2)transform.position);
            lineRenderer.SetPosition(1, (Vector2)target.transform.position);
        }
        else
        {
            if (lineRenderer.enabled) { lineRenderer.enabled = false; }
        }
    }

    // ATTACK
    public override void Attack()
    {
        // Attack if we have a target
        if (target && TargetInRange())
        {
            // Sound and beam start only when the beam first turns on, not on every drain tick.
            if (!lineRenderer.enabled)
            {
                lineRenderer.enabled = true;
                Controller.Instance.SoundPlayer.Vampire();
            }
            target.TakeDamageNoSound(attack);
            // Heal equals the attack value even if the target had less health left.
            GainHealthNoEffect(attack);
            StartCoroutine(AttackDelay());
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
        // A loop left from a target that died ends here; Update starts one for the new target.
        Unit attacked = target;
        yield return new WaitForSeconds(attackRate);
        if (target == attacked) { Attack(); }
    }

}
