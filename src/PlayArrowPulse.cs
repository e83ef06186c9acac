/*
 * Pulses the scale around 1 by pulseAmp, following a sine of game time.
 */
using UnityEngine;

public class PlayArrowPulse : MonoBehaviour
{
    public float pulseFreq = .8f;
    public float pulseAmp = .1f;

    private void Update()
    {
        transform.localScale = Vector3.one * (1 + Mathf.Sin(pulseFreq * Time.time) * pulseAmp);
    }
}
