/*
 * Trigger shows a white highlight and fades it out over 0.2 seconds with DOTween, disabling the
 * renderer once the fade completes.
 */
using UnityEngine;
using DG.Tweening;

public class SuperBounce : MonoBehaviour
{
    public SpriteRenderer highlightRenderer;
    
    public void Trigger()
    {
        highlightRenderer.enabled = true;
        highlightRenderer.color = Color.white;
        highlightRenderer.DOFade(0f, 0.2f).OnComplete(() => highlightRenderer.enabled = false);
    }
}
