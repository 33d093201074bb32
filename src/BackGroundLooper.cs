/*
 * Scrolls the object down at backgroundSpeed units per second and snaps its Y back to
 * startPositionY on reaching resetPosition, keeping X and Z, for an endless scroll.
 */
using UnityEngine;

public class BackGroundLooper : MonoBehaviour
{
    public float backgroundSpeed = 1f;
    public float resetPosition = -10f;
    public float startPositionY = 10f;

    void Update()
    {
        transform.Translate(Vector3.down * backgroundSpeed * Time.deltaTime);
        if (transform.position.y <= resetPosition)
        {
            ResetBackgroundPosition();
        }
    }

    private void ResetBackgroundPosition()
    {
        transform.position = new Vector3(transform.position.x, startPositionY, transform.position.z);
    }
}
