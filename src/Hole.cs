/*
 * Plays the hole transition by scaling a hole object between two inspector scales with DOTween,
 * and fires static events at its edges. ZoomIn starts at the zoom-out scale over the spawn start
 * position and tweens to the zoom-in scale. It then raises OnEndZoomIn and hides the hole and
 * overlay at once. ZoomOut raises OnStartZoomOut first, tweens from the zoom-in scale to the
 * zoom-out scale over the win zone, and hides both objects three real seconds later. Both are
 * coroutines that callers must run; SetZoom jumps straight to either end without animating.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Hole : MonoBehaviour
{
    [Header("Zoom In")] 
    public float zoomInScale;
    public AnimationCurve zoomInCurve;
    public float zoomInTime;
    
    [Header("Zoom Out")]
    public float zoomOutScale;
    public AnimationCurve zoomOutCurve;
    public float zoomOutTime;
    
    [Header("References")]
    public GameObject holeGameObject;
    public GameObject overlayGameObject;
    
    public static event Action OnStartZoomOut;
    public static event Action OnEndZoomIn;
    
    private void Awake()
    {
        // Set it to go inside
        holeGameObject.transform.localScale = Vector3.one * zoomInScale;
    }

    /// <summary>
    /// With setIn true, the hole is left at the zoom-in scale and hidden along with the overlay.
    /// With false, both stay visible at the zoom-out scale.
    /// </summary>
    public void SetZoom(bool setIn)
    {
        if (setIn)
        {
            holeGameObject.transform.localScale = new Vector3(zoomInScale, zoomInScale, zoomInScale);
        }
        else
        {
            holeGameObject.transform.localScale = new Vector3(zoomOutScale, zoomOutScale, zoomOutScale);
        }
        holeGameObject.SetActive(!setIn);
        overlayGameObject.SetActive(!setIn);
    }

    public IEnumerator ZoomIn()
    {
        // A hide still pending from the last zoom out would cut this zoom in short.
        StopAllCoroutines();
        transform.position = BubbleSpawnController.instance.currentStartPosition.transform.position;
        holeGameObject.SetActive(true);
        overlayGameObject.SetActive(true);
        holeGameObject.transform.localScale = new Vector3(zoomOutScale, zoomOutScale, zoomOutScale);
        
        // SetUpdate(true) runs the tween on unscaled time, so it still finishes while slow motion
        // or a stopped clock is in force.
        yield return holeGameObject.transform.DOScale(zoomInScale, zoomInTime)
            .SetEase(zoomInCurve)
            .SetUpdate(true)
            .WaitForCompletion();
        
        OnEndZoomIn?.Invoke();

        holeGameObject.SetActive(false);
        overlayGameObject.SetActive(false);
    }

    public IEnumerator ZoomOut()
    {
        OnStartZoomOut?.Invoke();
        transform.position = WinZone.current.transform.position;
        holeGameObject.SetActive(true);
        overlayGameObject.SetActive(true);
        holeGameObject.transform.localScale = new Vector3(zoomInScale, zoomInScale, zoomInScale);
        
        yield return holeGameObject.transform.DOScale(zoomOutScale, zoomOutTime)
            .SetEase(zoomOutCurve)
            .SetUpdate(true)
            .WaitForCompletion();
        
        // Runs as its own coroutine so the caller of ZoomOut resumes as soon as the tween ends.
        // The StopAllCoroutines in ZoomIn can cancel it.
        StartCoroutine(HideAfterSomeTimeCr());
    }

    private IEnumerator HideAfterSomeTimeCr()
    {
        // A realtime wait, so the three seconds pass at the same speed whatever Time.timeScale is.
        yield return new WaitForSecondsRealtime(3f);

        holeGameObject.SetActive(false);
        overlayGameObject.SetActive(false);
    }
}
