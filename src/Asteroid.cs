/*
 * Falls at a fixed downward velocity and destroys itself once below y = -6.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour
{
    public float fallSpeed = -5f;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(0, fallSpeed);
    }

    /// <summary>
    /// Right after Instantiate, Start has not run yet and rb is still null, so only the field is
    /// stored and Start applies it.
    /// </summary>
    public void SetFallSpeed(float speed)
    {
        fallSpeed = speed;
        if (rb != null)
        {
            rb.velocity = new Vector2(0, fallSpeed);
        }
    }

    void Update()
    {
        if (transform.position.y < -6)
        {
            Destroy(gameObject);
        }
    }
}
