/*
 * Slides a UI panel between its designed anchored Y and hideY using DOTween tweens on unscaled
 * time, so they still play when Time.timeScale is zero. Awake records the designed position and
 * parks the panel at hideY. Start slides the panel back in and then raises OnAppeared.
 * AnimateOutCr slides it out, and Retract runs a callback after that. Vertical drag deltas are
 * collected so that a net upward release retracts the panel and then goes back through
 * SceneLoader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PauseAnimation : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
    public Action OnAppeared;

    public float hideY;
    public float animateInDuration;
    public Ease animatInEase;
    public float animateOutDuration;
    public Ease animatOutEase;
    public bool backOnDrag = true;

    Vector2 _startPosition;
    RectTransform _rectTransform;

    void Awake() {
        _rectTransform = GetComponent<RectTransform> ();
        _startPosition = _rectTransform.anchoredPosition;

        _rectTransform.anchoredPosition = new Vector2 (_startPosition.x, hideY);
    }

    IEnumerator Start () {
        // Waits one frame, so the slide-in starts on the frame after Start.
        yield return null;

        _rectTransform
            .DOAnchorPosY (_startPosition.y, animateInDuration)
            .SetEase (animatInEase)
            .SetUpdate (true)
            .OnComplete (delegate {
                if(OnAppeared != null) {
                    OnAppeared ();
                }
            });
    }

    public void Retract (Action callback) {
        StartCoroutine (RetractCr (callback));
    }

    public IEnumerator AnimateOutCr () {
        yield return _rectTransform.DOAnchorPosY (hideY, animateOutDuration)
            .SetEase (animatOutEase).SetUpdate (true).WaitForCompletion ();
    }

    IEnumerator RetractCr (Action callback) {
        yield return AnimateOutCr ();

        // Invoked directly once the slide-out finishes, so callers must pass a non-null action.
        callback ();
    }

    /// <summary>
    /// Holds at most the five latest vertical deltas of the current drag; OnBeginDrag clears it.
    /// </summary>
    List<float> dragDeltas = new List<float>();
    public void OnDrag (PointerEventData eventData) {
        dragDeltas.Add (eventData.delta.y);

        if (dragDeltas.Count > 5) {
            dragDeltas.RemoveAt (0);
        }
    }

    public void OnBeginDrag (PointerEventData eventData) {
        dragDeltas.Clear ();
    }

    public void OnEndDrag (PointerEventData eventData) {
        if (!backOnDrag) {
            return;
        }

        float average = 0f;
        foreach (float f in dragDeltas) {
            average += f;
        }

        // With no recorded deltas this is 0/0, which gives NaN, so the check below is false and
        // nothing happens.
        average /= (float) dragDeltas.Count;

        // Positive Y is upward in screen space, so a net upward flick retracts the panel before
        // going back.
        if (average > 0f) {
            StartCoroutine (RetractCr (delegate {
        		SceneLoader.instance.Back (false); 
        	}));
        }
    }
}
