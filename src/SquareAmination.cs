/*
 * Plays a one-shot animation that samples four curves each frame at _time/lifetime: x and y scale,
 * and an offset from the start position. Past lifetime it unparents itself and returns to
 * SimplePool. OnEnable resets the time and start position, so a pooled instance replays cleanly.
 */
using UnityEngine;
using DG.Tweening;

public class SquareAmination : MonoBehaviour {

  //***** - SERIALIZED - *****//

  public AnimationCurve xScale;
  public AnimationCurve yScale;

  public AnimationCurve xPos;
  public AnimationCurve yPos;

  public float lifetime = 1f;

  //***** - NON-SERIALIZED - *****//

  float _time;
  Vector3 _startPosition;

  //***** - METHODS - *****//

  void OnEnable () {
    _startPosition = transform.localPosition;
    _time = 0;
  }

  void Update () {

    _time += Time.deltaTime;

    Vector3 scale = transform.localScale;
    scale.x = xScale.Evaluate (_time / lifetime);
    scale.y = yScale.Evaluate (_time / lifetime);
    transform.localScale = scale;

    Vector3 deltaPos = new Vector3 (xPos.Evaluate (_time / lifetime), yPos.Evaluate (_time / lifetime), 0);
    // The offset is rotated by the object's world rotation so the curves move it along its own
    // axes.
    deltaPos = transform.rotation * deltaPos;;
    transform.localPosition = _startPosition + deltaPos;

    if (_time > lifetime) {
      transform.SetParent (null);
      SimplePool.Despawn (gameObject);
    }

  }

}
