/*
 * An enemy unit that moves down the screen and targets the nearest ally in its own lane within
 * range, or nothing if none qualifies.
 */
using UnityEngine;

public class Enemy : Unit
{
    public override void Start() {
		base.Start();
        direction = new Vector3(0, -1, 0);
    }

    public override void FindTarget() {
        float shortestDistance = Mathf.Infinity;
        Unit nearestTarget = null;
        GameObject[] allies = GameObject.FindGameObjectsWithTag("Ally");

        foreach(var ally in allies) {
            if (ally.GetComponent<Unit>().lane == lane) {
                float distance = Vector3.Distance(ally.transform.position, transform.position);
                // Because the comparison is strict, a tie keeps the first ally found.
                if (distance <= range && distance < shortestDistance) {
                    nearestTarget = ally.GetComponent<Ally>();
                    shortestDistance = distance;
                }
            }
        }

        target = nearestTarget;
	}
}
