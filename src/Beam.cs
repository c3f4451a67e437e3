/*
 * Plays a beam sound on start, then over about 0.3 seconds tints the sprite reddish, restores it
 * to white and destroys the object.
 */
using System.Collections;
using UnityEngine;

public class Beam : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(RemovalDelay());
        Controller.Instance.SoundPlayer.Beam();
    }

    private IEnumerator RemovalDelay()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f, 0.5f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
