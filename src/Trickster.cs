/*
 * Runs an ally whose attack replaces its target enemy with a sheep and then cools down. FindTarget
 * picks the nearest visible enemy in range in its lane. Attack casts only while spellReady is set,
 * clears the flag, slows the unit and starts SheepCooldown, which restores color, readiness and
 * speed over attackRate. Without a ready spell or an in-range target, Attack drops the target and
 * stops fighting.
 */
using System.Collections;
using UnityEngine;

public class Trickster : Ally
{
    public Sheep sheep;
    private bool spellReady;
    private float originalSpeed;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        spellReady = true;
        maxHealth = Balancing.TRICKSTER_maxHealth;
        health = maxHealth;
        attack = Balancing.TRICKSTER_attack;
        attackVSbase = Balancing.TRICKSTER_attackVSbase;
        attackRate = Balancing.TRICKSTER_attackRate;
        range = Balancing.TRICKSTER_range;
        speed = Balancing.TRICKSTER_speed;
        originalSpeed = speed;

        buffed = true;
    }

    // ATTACK
    public override void Attack()
    {
        // Attack if we have a target
        if (spellReady && target && TargetInRange())
        {
            // Cast spell
            TurnIntoSheep();
            spellReady = false;
            // The unit moves at 0.25 while cooling down; SheepCooldown restores originalSpeed,
            // which Start captured.
            speed = 0.25f;
            GetComponent<SpriteRenderer>().color = Controller.Instance.cooldownColor;
            Controller.Instance.SoundPlayer.Sheep();
            StartCoroutine(SheepCooldown());
        }
        else
        {
            target = null;
            fighting = false;
        }
    }

    private IEnumerator SheepCooldown()
    {
        // The cooldown lasts attackRate in total, split into three equal waits; for example, an
        // attackRate of 6 gives 2 seconds per shade step.
        yield return new WaitForSeconds(attackRate / 3);
        GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
        yield return new WaitForSeconds(attackRate / 3);
        GetComponent<SpriteRenderer>().color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
        yield return new WaitForSeconds(attackRate / 3);
        spellReady = true;
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1.0f);
        speed = originalSpeed;
    }

    // Turn targeted unit into sheep
    private void TurnIntoSheep()
    {
        // The position is read before Die so that the sheep appears where the target stood.
        Vector3 pos = target.transform.position;
        target.Die();
        Instantiate(sheep, pos, Quaternion.identity);
    }

    // FIND TARGET
    public override void FindTarget()
    {
        float nearestDistance = Mathf.Infinity;
        Unit nearestUnit = null;

        // LOOK FOR TARGET
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject currentGameObject in enemies)
        {
            // Existing sheep are skipped by their clone name so they are not targeted again, and
            // invisible units are skipped too.
            if (currentGameObject.GetComponent<Unit>().lane == lane
                && currentGameObject.name != "Sheep(Clone)"
                && !currentGameObject.GetComponent<Unit>().invisible)
            {
                float distance = Vector3.Distance(currentGameObject.transform.position, transform.position);
                // This keeps the closest enemy within range; if none is in range, target ends up
                // null.
                if (distance <= range && distance < nearestDistance)
                {
                    nearestUnit = currentGameObject.GetComponent<Enemy>();
                    nearestDistance = distance;
                }
            }
        }

        target = nearestUnit;
    }

}
