using UnityEngine;

public class HealthBar : MonoBehaviour
{
    private Transform bar;

    // Start is called before the first frame update
    private void Start()
    {
        bar = transform.Find("Bar");
    }

    /// <summary>
    /// Scales the bar on x only; 1 means full, 0.5 half.
    /// </summary>
    public void SetSize(float sizeNormalized)
    {
        // SetSize can be called before Start runs, so the bar is looked up on demand.
        if (bar == null)
        {
            bar = transform.Find("Bar");
        }
        bar.localScale = new Vector3(sizeNormalized, 1f);
    }
}
