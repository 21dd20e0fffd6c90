/*
 * Spawns a water-ring effect at the spawnpos marker on a repeating interval, and destroys each
 * ring one second after it appears. The interval is short while the controller on the same object
 * reports positive speed, and longer when it does not.
 */
using UnityEngine;

public class BaotWakes : MonoBehaviour
{
    float waterRingSpawnFrequency;
    public float waterRingFrequencySwim = 0.1f;
    public float waterRingFrequencyIdle = 0.8f;
    float timer = 0;

    public GameObject waterRingEffect; // Water ring effect prefab
    public GameObject spawnpos;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        WaterRingEffect();
    }
    void WaterRingEffect()
    {
        // Only positive speed counts as moving, so zero or negative speed uses the idle interval
        // (0.8 s by default instead of 0.1 s).
        if (gameObject.GetComponent<RCC_CarControllerV3>().speed > 0)
        {
            waterRingSpawnFrequency = waterRingFrequencySwim;
        }
        else
           waterRingSpawnFrequency = waterRingFrequencyIdle;
        timer += Time.deltaTime;
        if (timer >= waterRingSpawnFrequency)
        {
            GameObject obj = Instantiate(waterRingEffect, spawnpos.transform.position, Quaternion.identity);
            Destroy(obj, 1);
            // Resetting to zero discards any time past the interval.
            timer = 0;
        }
    }
}
