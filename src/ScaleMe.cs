using UnityEngine;

/// <summary>
/// Gentle pulse of a victory star; StateVictory enables it as the star starts to grow, and the
/// pulse begins once the star has reached full size.
/// </summary>
public class ScaleMe : MonoBehaviour
{
    public float size = 0.1f;
    public float speed = 4;

    private bool isGrown = false;

    void OnEnable()
    {
        isGrown = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGrown)
        {
            isGrown = this.transform.localScale.x >= 1f;
            return;
        }

        // Swings between 1 and 1 + size
        float scale = 1f + Mathf.Abs(Mathf.Sin(Time.time * speed)) * size;
        this.transform.localScale = new Vector3(scale, scale, scale);
    }
}
