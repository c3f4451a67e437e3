using System.Collections;
using UnityEngine;

/// <summary>
/// Blood effect that removes itself after 0.4 seconds.
/// </summary>
public class BloodSplatter : MonoBehaviour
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
