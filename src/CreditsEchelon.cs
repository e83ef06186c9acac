/*
 * Credits panel whose splash image and text scale up from zero when activated and back to zero
 * when deactivated. Each enable resets both to zero scale, so they stay hidden until the next
 * activation.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CreditsEchelon : Echelon
{
    [Header("References")]
    public Image splashImage;

    public Text creditsText;
    
    private void OnEnable()
    {
        splashImage.transform.localScale = Vector3.zero; 
        creditsText.transform.localScale = Vector3.zero; 
    }

    public override void SetTransition(float newTransition)
    {
        base.SetTransition(newTransition);
    }

    public override void Activate(bool setActive)
    {
        base.Activate(setActive);

        if (isActive)
        {
            AnalyticsManager.instance.ScreenEvent("credits");
            Audio.Event("ui_select_credits");
            StartCoroutine(AppearCr());
        }
        else
        {
            StartCoroutine(DisappearCr());
        }
    }

    IEnumerator AppearCr()
    {
        // The completion wait is never yielded, so the splash and text tweens start in the same
        // frame and scale together over 0.4 seconds.
        splashImage.transform.DOScale(Vector3.one, .4f).SetEase(Ease.OutBack).WaitForCompletion();
        creditsText.transform.DOScale(Vector3.one, .4f).SetEase(Ease.OutBack);
        yield return null;
    }
    
    IEnumerator DisappearCr()
    {
        splashImage.transform.DOScale(Vector3.zero, .4f).SetEase(Ease.InExpo).WaitForCompletion();
        creditsText.transform.DOScale(Vector3.zero, .4f).SetEase(Ease.InExpo);
        yield return null;
    }
}
