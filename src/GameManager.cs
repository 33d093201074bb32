/*
 * Drives the wave loop with two endless coroutines started together in Start. One waits waveTime
 * seconds, raises the wave number, updates its label and tells SpawnManager to tighten spawning.
 * The other lowers a shown countdown once per second and wraps it back to 20 on reaching zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    private SpawnManager spawnManager;
    public float waveTime = 20f;
    public float remainTime = 20f;
    public int waveNumber = 1;
    public TMP_Text waveNumberText;
    public TMP_Text waveTimeNumberText;
    void Start()
    {
        // A SpawnManager must exist in the scene, since NextWave calls it every wave.
        spawnManager = FindObjectOfType<SpawnManager>();
        StartCoroutine(StartWaveSystem());
        StartCoroutine(WaveTimeCounter());
        waveNumberText.text = waveNumber.ToString();
        waveTimeNumberText.text= remainTime.ToString();
    }

    private IEnumerator StartWaveSystem()
    {
        while (true)
        {
            yield return new WaitForSeconds(waveTime);
            NextWave();
        }
    }
    private void NextWave()
    {
        waveNumber++;
        waveNumberText.text = waveNumber.ToString();
        // The wave number is passed in, so each wave cuts the interval and speeds asteroids by
        // more than the last.
        spawnManager.UpdateSpawnParameters(waveNumber);
        
    }

    private IEnumerator WaveTimeCounter()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            remainTime--;
            waveTimeNumberText.text = remainTime.ToString();
            if (remainTime == 0)
            {
                remainTime = 20;
                waveTimeNumberText.text = remainTime.ToString();

            }
        }
    }
    void Update()
    {
        WaveTimeCounter();
    }


}
