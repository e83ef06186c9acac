using DG.Tweening;
using UnityEngine;

/// <summary>
/// Fades the bubble's sprite in on spawn and out on a win.
/// </summary>
public class AnimateBubble : MonoBehaviour
{
    public float fadeTime = 0.1f;

    [Header("References")]
    public SpriteRenderer spriteRenderer;

    public void Fade(bool fadeIn)
    {
        // Killing the running fade keeps a late fade-out from hiding a new spawn.
        spriteRenderer.DOKill();
        spriteRenderer.DOFade(fadeIn ? 1f : 0f, fadeTime);
    }
}
