/*
 * Each frame, eases a canvas group's alpha toward the current reverse time scale.
 */
using UnityEngine;

public class ShotEffects : MonoBehaviour
{
    public float effectIntensity, lerpSpeed;
    public CanvasGroup canvasGroup;

    private void Update()
    {
        canvasGroup.alpha =
            Mathf.Lerp(canvasGroup.alpha, ShotTimeManager.instance.currentReverseTimeScale, lerpSpeed);
    }
}
