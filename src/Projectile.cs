/*
 * Flies along its own up axis at 10 units per second, destroys itself at y = 7 or above, and
 * destroys any asteroid-tagged object it touches.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private Rigidbody2D rb;
    private float fireBound = 7f;
    private float projectileSpeed = 10f;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // transform.up follows the fire point's rotation, so a rotated fire point sends shots at
        // an angle.
        rb.velocity = transform.up * projectileSpeed;
    }
    void Update()
    {

        if (transform.position.y >= fireBound)
        {
            Destroy(gameObject);
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Asteroid"))
        {
            Destroy(other.gameObject);
            Debug.Log("Çarpışma gerçekleşti");
        }
    }
}
