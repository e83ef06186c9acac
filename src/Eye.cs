/*
 * Blinks a pair of eyes together. Whichever Eye updates first in a frame stamps frameCount on both
 * eyes, advances both timers, and flips both into or out of a blink. The stamp stops the second
 * eye from advancing them again in the same frame.
 */
using UnityEngine;

public class Eye : MonoBehaviour
{
    public int frameCount;
    public SpriteRenderer pupil;
    public Eye otherEye;
    [HideInInspector]
    public SpriteRenderer spriteRenderer;

    bool blink;
    float blinkTime;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (frameCount != Time.frameCount)
        {
            frameCount = Time.frameCount;
            otherEye.frameCount = frameCount;

            blinkTime -= Time.deltaTime;
            otherEye.blinkTime -= Time.deltaTime;

            if (blinkTime < 0f)
            {
                if (blink)
                {
                    blink = false;
                    otherEye.blink = false;
                    // Each eye draws its own open time, between 0.3 and 3.3 seconds. Whichever eye
                    // runs first in a later frame decides the next switch with its own timer.
                    blinkTime = 0.3f + Random.value * 3f;
                    otherEye.blinkTime = 0.3f + Random.value * 3f;
                }
                else
                {
                    blink = true;
                    otherEye.blink = true;
                    // A blink lasts 0.1 seconds.
                    blinkTime = 0.1f;
                    otherEye.blinkTime = 0.1f;
                }
            }
        }
        
        // Both eyes and their pupils are shown or hidden every frame from this eye's flag.
        spriteRenderer.enabled = !blink;
        otherEye.spriteRenderer.enabled = !blink;

        if (pupil)
            pupil.enabled = !blink;
        
        if (otherEye.pupil)
            otherEye.pupil.enabled = !blink;
    }
}
