using System.Collections;
using UnityEngine;

/// <summary>
/// Explosion effect that removes itself after 0.4 seconds.
/// </summary>
public class Explosion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(RemovalDelay());
    }

    private IEnumerator RemovalDelay()
    {
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
}
