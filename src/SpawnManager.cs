/*
 * Spawns a random asteroid prefab at a random X along the top on a repeating timer; GameManager
 * calls UpdateSpawnParameters each wave to shorten the interval and quicken the fall.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject[] astreoidPrefabs;
    public float spawnInterval = 3f;
    public float spawnRangeX = 8f;
    public float spawnPosY = 5.5f;
    public float startDelay=3f;
    private float asteroidFallSpeed = -5f;
    void Start()
    {
        InvokeRepeating("SpawnRandomAsteroid", startDelay, spawnInterval);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
   void SpawnRandomAsteroid()
{
    int prefabIndex = Random.Range(0, astreoidPrefabs.Length);
    float randomX = Random.Range(-spawnRangeX, spawnRangeX);
    Vector3 spawnPos = new Vector3(randomX, spawnPosY, 0);

    GameObject asteroid = Instantiate(astreoidPrefabs[prefabIndex], spawnPos, astreoidPrefabs[prefabIndex].transform.rotation);

    Asteroid asteroidScript = asteroid.GetComponent<Asteroid>();
    if (asteroidScript != null)
    {
        asteroidScript.SetFallSpeed(asteroidFallSpeed);
    }
}

    
    public void UpdateSpawnParameters(int wave)
{
    // Example: wave 2 turns 3 into 2, then wave 3 turns 2 into 0.5, which is clamped up to the 1
    // second floor.
    spawnInterval = Mathf.Max(1f, spawnInterval - wave * 0.5f); 
    // The old repeating call is cancelled first so two schedules never run at once.
    CancelInvoke("SpawnRandomAsteroid");
    InvokeRepeating("SpawnRandomAsteroid", spawnInterval, spawnInterval);
    asteroidFallSpeed -= wave * 0.5f; 
}



}
