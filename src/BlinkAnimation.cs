/*
 * Draws a circle outline with a LineRenderer and, each time the object is enabled, grows its scale
 * while shrinking or reshaping the line width, then hands the object back to SimplePool. Awake
 * lays out the points once. OnEnable restarts both the DOTween scale tween and the width
 * coroutine, so a pooled instance replays from the start on every spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BlinkAnimation : MonoBehaviour {

  //***** - SERIALIZED - *****//

  public float startWidth;
  public float endWidth;
  public AnimationCurve widthEase;
  public float widthTime;

  public float startScale;
  public float endScale;
  public Ease scaleEase;
  public float scaleTime;
  public int pointCount;
  public float radius;

  //***** - NON-SERIALIZED - *****//

  private LineRenderer _lineRenderer;

  //***** - METHODS - *****//

  void Awake () {
    _lineRenderer = GetComponent<LineRenderer> ();
    _lineRenderer.positionCount = pointCount;
    Vector3[] positions = new Vector3[pointCount];
    for (int i = 0; i < pointCount; i++) {
      // Point i sits at 360/pointCount*i degrees around Z on a unit circle, e.g. pointCount 4
      // gives up, left, down, right.
      positions [i] = Quaternion.AngleAxis (360f / pointCount * i, Vector3.forward) * Vector3.up;
    }
    _lineRenderer.SetPositions (positions);
  }

  void OnEnable () {
    transform.localScale = Vector3.one * startScale;
    transform.DOScale (endScale, scaleTime).SetEase (scaleEase);
    StartCoroutine (AnimateWidthCr ());
  }

  IEnumerator AnimateWidthCr () {
    _lineRenderer.widthMultiplier = startWidth;
    float t = 0;
    while (t < widthTime) {
      // The curve is sampled on normalized time 0..1 and multiplies startWidth, so a curve falling
      // from 1 to 0 thins the line to nothing over widthTime.
      _lineRenderer.widthMultiplier = startWidth * widthEase.Evaluate (t / widthTime);
      yield return null;
      t += Time.deltaTime;
    }
    // Despawn follows the width loop, so widthTime sets the object's lifetime whatever scaleTime
    // is.
    SimplePool.Despawn (gameObject);
  }

}
