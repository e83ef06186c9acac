/*
 * Singleton full-screen fade used around scene loads. ActivateTransition returns a coroutine that
 * fades a canvas group in or out. On the way in it can also start a zoom effect, and it raises
 * events when the fade starts and ends. A request that matches the current state does nothing. The
 * canvas is enabled for the fade and stays enabled only after fading in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionCanvas : MonoBehaviour
{
    public static TransitionCanvas instance = null;
    public bool isActive { get; private set; }

    public event Action OnActivate, OnDeactivate, OnStartFade;

    [Header("Properties")]
    public float transitionInTime;
    public float transitionOutTime;

    public string outsideColorKey;
    public Color insideColor;

    [Header("References")]
    public CanvasGroup fadeCanvas;
    public Image bg;
    public TransitionZoomEffect transitionZoomEffect;

    public Coroutine latestZoomEffectCoroutine { get; private set; }
    public bool isFading { get; private set; }
    public bool isWorking { get; private set; }

    private Canvas _canvas = null;
    
    void Awake()
    {
        instance = this;
        _canvas = GetComponent<Canvas>();
        _canvas.enabled = false;
    }

    public Coroutine ActivateTransition(bool isActivate, bool doZoomEffect = false)
    {
        return StartCoroutine(ActivateTransitionCr(isActivate, doZoomEffect));
    }
    private IEnumerator ActivateTransitionCr(bool isActivate, bool doZoomEffect = false)
    {
        // isActive flips before the fade starts, so a repeat request in the same direction while
        // fading returns at once.
        if (isActive != isActivate)
        {
            isWorking = true;
            
            isActive = isActivate;
            _canvas.enabled = true;

            if (isActivate && doZoomEffect == true)
            {
                // The zoom variant takes its background color from the color manager under
                // outsideColorKey. It keeps the zoom coroutine so that a later fade out can wait
                // for it.
                bg.color = ColorManager.instance.GetCurrentColor(outsideColorKey);
                latestZoomEffectCoroutine = transitionZoomEffect.StartZoomEffect();
            }
            else if (isActivate && doZoomEffect == false)
            {
                bg.color = insideColor;
            }
            else if(!isActivate)
            {
                bg.color = insideColor;
                // Fading out first waits for the latest zoom coroutine. If there is none, this
                // yields null and continues on the next frame.
                yield return latestZoomEffectCoroutine;
            }

            OnStartFade?.Invoke();
            isFading = true;
            // SetUpdate(true) runs the fade on unscaled time, so it completes even when timeScale
            // is zero. isActive already equals isActivate here, so activating uses
            // transitionInTime. A fade still running is killed, so the latest request ends last.
            fadeCanvas.DOKill();
            yield return fadeCanvas.DOFade(isActivate ? 1 : 0, isActive ? transitionInTime : transitionOutTime).SetUpdate(true).WaitForCompletion();
            
            
            isFading = false;
            // Disabling the canvas after a fade out stops the now invisible canvas from drawing.
            _canvas.enabled = isActivate;

            if (isActivate)
            {
                OnActivate?.Invoke();
            }
            else
            {
                OnDeactivate?.Invoke();
            }

            isWorking = false;
        }
    }
}
