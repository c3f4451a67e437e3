using UnityEngine;

/// <summary>
/// Moving marker that travels to targetPosition and then turns back into a Rogue carrying over its
/// health.
/// </summary>
public class RogueShadow : MonoBehaviour
{
    public Vector3 targetPosition;

    public int health;

    public Rogue rogue;

    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        speed = Balancing.SHADOW_speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Exact equality works because MoveTowards lands on the target exactly instead of
        // overshooting.
        if (transform.position != targetPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
        }
        else
        {
            Rogue currentRogue = Instantiate(rogue, transform.position, Quaternion.identity);
            // The new Rogue keeps the stored health rather than starting at full.
            currentRogue.health = health;
            Destroy(gameObject);
        }
    }
}
