/*
 * Flickers the attached light by sampling Perlin noise along time.
 */
using UnityEngine;

public class Lightflicker : MonoBehaviour
{
    private Light mylight;
    private float noiserow;

    public float minFlickerIntensity = 0.5f;
    public float maxFlickerIntensity = 2.5f;

    void Start()
    {
        // A random noise row per instance keeps several lights from flickering in step.
        noiserow = Random.Range(0f, 6f);
    }

    void Update()
    {
        var flickernoise = Mathf.PerlinNoise(noiserow, Time.time);
        mylight = GetComponent<Light>();
        mylight.intensity = Mathf.Lerp(minFlickerIntensity, maxFlickerIntensity, flickernoise);
    }
}
