/*
 * Drops a heart pickup at a random X along the top, first one interval after Start and then every
 * spawnHeartInterval seconds.
 */
using UnityEngine;

public class HeartManager : MonoBehaviour
{
    public GameObject heartObject;
    public float spawnHeartInterval = 25f;
    public float spawnRangeX = 8f;
    public float spawnPosY = 5.5f;

    void Start()
    {
        InvokeRepeating("SpawnRandomHeart", spawnHeartInterval, spawnHeartInterval);
    }
    void SpawnRandomHeart()
    {
        // With the default 8, X falls between -8 and 8.
        float randomX = Random.Range(-spawnRangeX, spawnRangeX);
        Vector3 spawnPos = new Vector3(randomX, spawnPosY, 0);
        Instantiate(heartObject, spawnPos, heartObject.transform.rotation);
    }
}
