using System.Collections;
using UnityEngine;

/// <summary>
/// Healing effect that plays its sound once and removes itself after 0.2 seconds.
/// </summary>
public class Healing : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Controller.Instance.SoundPlayer.Heal();
        StartCoroutine(RemovalDelay());
    }

    private IEnumerator RemovalDelay()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
