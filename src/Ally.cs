/*
 * Ally is a Unit that starts out heading up the screen and, when asked to find a target, picks the
 * closest Enemy-tagged object in its own lane that is not invisible and lies within range.
 */
using UnityEngine;

public class Ally : Unit {
    public override void Start() {
        base.Start();

        // base.Start runs first, so this direction replaces whatever the base sets.
        direction = new Vector3(0f, 1f, 0);
    }

    public override void FindTarget() {
        float minDistance = Mathf.Infinity;
        Unit closestEnemy = null;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy.GetComponent<Unit>().lane == lane && !enemy.GetComponent<Unit>().invisible)
            {
                float distance = Vector3.Distance(enemy.transform.position, transform.position);
                // The strict less-than keeps the first enemy found when two are equally close; if
                // none is within range, target ends up null.
                if (distance <= range && distance < minDistance)
                {
                    closestEnemy = enemy.GetComponent<Enemy>();
                    minDistance = distance;
                }
            }
        }
        target = closestEnemy;

    }
}
