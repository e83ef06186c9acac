/*
 * Menu panel for the comics book. It starts shrunk to hideScale with the closed book shown. When
 * activated it grows to full size and, after openDuration, swaps to the open book with a small
 * punch. When deactivated it swaps back to the closed book, waits for a reverse punch to finish,
 * and then shrinks back to hideScale.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ComicsEchelon : Echelon
{
    public float openDuration;
    public float hideScale;

    [Header("References")]
    public GameObject bookOpen;
    public GameObject bookClosed;


    private void Start()
    {
        // A zero-duration tween snaps the panel to hideScale.
        transform.DOScale(Vector3.one * hideScale, 0);
        bookClosed.SetActive(true);
        bookOpen.SetActive(false);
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
            AnalyticsManager.instance.ScreenEvent("comic");
            Audio.Event("ui_select_comics");
            StartCoroutine(AppearCr());
        }
        else
        {
            StartCoroutine(DisappearCr());
        }
    }

    IEnumerator AppearCr()
    {
        transform.DOScale(Vector3.one, .2f).SetEase(Ease.OutBack);
        // The wait runs on real time, so the book still opens while timeScale is zero.
        yield return new WaitForSecondsRealtime(openDuration);
        bookClosed.SetActive(false);
        bookOpen.SetActive(true);
        bookOpen.transform.DOPunchScale(Vector3.one * .05f, .2f, 10, 1f);
        yield return null;
    }

    IEnumerator DisappearCr()
    {
        bookClosed.SetActive(true);
        bookOpen.SetActive(false);
        yield return bookOpen.transform.DOPunchScale(-Vector3.one *.05f, .2f, 10, 1f).WaitForCompletion();
        transform.DOScale(Vector3.one * hideScale, .4f).SetEase(Ease.InExpo);
        yield return null;
    }
}
