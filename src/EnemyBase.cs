/*
 * An ally touching the enemy base deals its attackVSbase damage to enemy HP and is destroyed.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

	private void OnTriggerEnter2D(Collider2D c) {
		if (c.tag == "Ally") {
            Controller.Instance.LoseEnemyHP(c.GetComponent<Unit>().attackVSbase);
            Destroy(c.gameObject);
        }
    }
}
