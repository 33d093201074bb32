/*
 * Falls like an asteroid but slower, with no way to change speed after spawning, and removes
 * itself below y = -6.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    public float fallSpeed = -4f;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(0, fallSpeed);
    }

    void Update()
    {
        if (transform.position.y < -6)
        {
            Destroy(gameObject);
        }
    }
}
