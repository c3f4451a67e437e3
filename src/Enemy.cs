using UnityEngine;

/// <summary>
/// Enemy units move down the screen toward the player's base.
/// </summary>
public class Enemy : Unit
{
    public override void Start() {
		base.Start();
        direction = new Vector3(0, -1, 0);
    }

    /// <summary>
    /// The target is the nearest ally in the same lane within range. If none qualifies, target is
    /// set to null.
    /// </summary>
    public override void FindTarget() {
        float shortestDistance = Mathf.Infinity;
        Unit nearestTarget = null;
        GameObject[] list = GameObject.FindGameObjectsWithTag("Ally");

        foreach(var g in list) {
            if (g.GetComponent<Unit>().lane == lane) {
                float distToCurrentTarget = Vector3.Distance(g.transform.position, transform.position);
                if (distToCurrentTarget <= range && distToCurrentTarget < shortestDistance) {
                    nearestTarget = g.GetComponent<Ally>();
                    shortestDistance = distToCurrentTarget;
                }
            }
        }

        target = nearestTarget;
	}
}
